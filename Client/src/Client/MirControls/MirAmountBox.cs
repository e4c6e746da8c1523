/*
 * An input box that asks for an amount, with the item's image from the Items library beside the
 * line. Amount is the number typed, kept between the least and the most allowed.
 */
using System;
using System.Drawing;
using Client.MirGraphics;

namespace Client.MirControls
{
    public class MirAmountBox : MirInputBox
    {
        private readonly uint _minAmount, _maxAmount;

        public MirAmountBox(string title, int itemImage, uint maxAmount, uint minAmount, uint defaultAmount)
            : base(title)
        {
            _minAmount = minAmount;
            _maxAmount = maxAmount;
            InputTextBox.Text = defaultAmount.ToString();
            InputTextBox.Location = new Point(70, 65);
            InputTextBox.Size = new Size(Size.Width - 100, 18);
            new MirImageControl { Parent = this, Library = Libraries.Items, Index = itemImage, Location = new Point(20, 55), NotControl = true };
        }

        public uint Amount => uint.TryParse(InputTextBox.Text, out uint amount) ? Math.Min(_maxAmount, Math.Max(_minAmount, amount)) : _minAmount;
    }
}
