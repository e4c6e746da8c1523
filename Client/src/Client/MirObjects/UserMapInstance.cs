/*
 * The map instance the user is in: its name and difficulty, its teams with their scores, and
 * when it ends.
 */
using System;
using System.Collections.Generic;

namespace Client.MirObjects
{
    public sealed class UserMapInstance
    {
        public string InstanceName;
        public InstanceDifficulty Difficulty;
        public List<InstanceTeam> Teams;
        public DateTime EndDate;
    }
}
