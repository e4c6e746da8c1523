/*
 * The player's own character window: the figure page with the worn items, the status, state and
 * skill pages, all read from the user.
 */
namespace Client.MirScenes.Dialogs
{
    public sealed class CharacterDialog : CharacterDialogBase
    {
        public CharacterDialog() : base(false)
        {
            Visible = false;
        }
    }
}
