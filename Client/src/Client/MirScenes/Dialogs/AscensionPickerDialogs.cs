/*
 * The choice windows of the ascension milestones: a title milestone offers three titles and an aura
 * milestone three auras, named by the server's ascension config (the k-th milestone of a kind owns
 * entries 3k to 3k+2). Picking one claims the milestone with that choice.
 */
using System.Drawing;
using Client.MirControls;
using Client.MirNetwork;
using Client.MirSounds;

namespace Client.MirScenes.Dialogs
{
    public abstract class AscensionChoicePickerDialog : MirControl
    {
        private const int Choices = 3;
        private readonly MirButton[] _choiceButtons = new MirButton[Choices];
        /// <summary>
        /// Set by Open and sent back by Choose, so a click claims the milestone the window was last
        /// opened for.
        /// </summary>
        private byte _milestone;

        protected AscensionChoicePickerDialog()
        {
            Size = new Size(180, 40 + Choices * 24);
            BackColour = Color.FromArgb(230, 20, 20, 20);
            Border = true;
            BorderColour = Color.Goldenrod;
            Location = new Point(60, 120);

            for (int i = 0; i < Choices; i++)
            {
                // Each lambda captures its own copy; capturing i itself would give every button
                // the loop's final value, 3.
                int choice = i;
                _choiceButtons[i] = new MirButton { Parent = this, Location = new Point(10, 10 + i * 24), Size = new Size(160, 22), CenterText = true, ForeColour = Color.Gold, Sound = SoundList.ButtonA };
                _choiceButtons[i].Click += (o, e) => Choose(choice);
            }

            // The cancel button sits at y 14 + 3 × 24 = 86, below the last choice, inside the 40 +
            // 72 = 112 px window.
            MirButton cancel = new MirButton { Parent = this, Location = new Point(10, 14 + Choices * 24), Size = new Size(160, 22), CenterText = true, Text = "Cancel", Sound = SoundList.ButtonA };
            cancel.Click += (o, e) => Hide();
        }

        /// <summary>
        /// Entry is an index into the active ascension config's list for this picker's kind.
        /// </summary>
        protected abstract string ChoiceName(int entry);

        public void Open(byte milestone)
        {
            _milestone = milestone;
            for (int i = 0; i < Choices; i++)
                _choiceButtons[i].Text = ChoiceName(milestone / 2 * Choices + i);
            Visible = true;
            BringToFront();
        }

        private void Choose(int choice)
        {
            // The choice is the button's place, 0 to 2, not the config entry; it goes in
            // TitleChoice for the aura picker as well.
            Network.Enqueue(new ClientPackets.ChooseAscensionMilestone { MilestoneIndex = _milestone, TitleChoice = (byte)choice });
            Hide();
        }
    }

    public sealed class AscensionTitlePickerDialog : AscensionChoicePickerDialog
    {
        protected override string ChoiceName(int entry) => AscensionConfigRuntime.Active.MilestoneTitleText[entry];
    }

    public sealed class AscensionAuraPickerDialog : AscensionChoicePickerDialog
    {
        protected override string ChoiceName(int entry) => AscensionConfigRuntime.Active.Auras[entry].DisplayName;
    }
}
