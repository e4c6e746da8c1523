/*
 * An action the user is to take next, waiting for the one it takes now to end.
 */
namespace Client.MirObjects
{
    public class QueuedAction
    {
        public MirAction Action;
    }
}
