/*
 * A modal box asking for an amount: the message, the item's image and a line holding the amount,
 * MinAmount to MaxAmount, that starts at the given one. Amount reads the line, kept in that range.
 */
using System;
using System.Drawing;
using Client.MirGraphics;

namespace Client.MirControls
{
    public class MirAmountBox : MirMessageBox
    {
        public readonly MirTextBox InputTextBox;
        public readonly uint MinAmount, MaxAmount;

        public MirAmountBox(string message, int image, uint maxAmount, uint minAmount, uint amount)
            : base(message, MirMessageBoxButtons.OKCancel, true, new Size(360, 150))
        {
            MinAmount = minAmount;
            MaxAmount = maxAmount;
            Label.Size = new Size(Size.Width - 80, 40);
            Label.Location = new Point(65, 15);
            new MirImageControl { Parent = this, Library = Libraries.Items, Index = image, Location = new Point(20, 15), NotControl = true };
            InputTextBox = new MirTextBox { Parent = this, Location = new Point(30, 65), Size = new Size(Size.Width - 60, 18), Text = amount.ToString() };
        }

        public uint Amount => uint.TryParse(InputTextBox.Text, out uint amount) ? Math.Max(MinAmount, Math.Min(MaxAmount, amount)) : MinAmount;
    }
}
