/*
 * Shows one map cell's layer values in text boxes and sends user edits back to the main editor
 * form. updateCellDetails fills the boxes, the two read-only wall check boxes and the background
 * preview from packed integers. For display, the back and front image values are masked and
 * reduced by one. Each TextChanged handler parses its box, turns it red on failure, and otherwise
 * passes the value to the matching Program.Form.updateCellDetail_* method. The back and front
 * image handlers add the one back before passing the value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DX_02
{
    public class CellDetail : System.Windows.Forms.Form
    {
        private IContainer components = (IContainer)null;
        private TextBox txt_BackIndex;
        private Label label_BackIndex;
        private Label label_BackImage;
        private TextBox txt_BackImage;
        private Label label_MiddleImage;
        private TextBox txt_MiddleImage;
        private Label label_MiddleIndex;
        private TextBox txt_MiddleIndex;
        private Label label_FrontImage;
        private TextBox txt_FrontImage;
        private Label label_FrontIndex;
        private TextBox txt_FrontIndex;
        private Label label1;
        private TextBox txt_dooroffset;
        private Label label2;
        private TextBox txt_DoorIndex;
        private CheckBox checkBox_LowWall;
        private CheckBox checkBox_HighWall;
        private CheckBox checkBox_ShowFrontImage;
        private PictureBox pictureBox_BackImage;

        public CellDetail()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only the first eight values and the wall flags are shown. The remaining parameters are
        /// accepted but not read here. Setting Text raises the TextChanged handlers, but they
        /// ignore the change unless their box has focus.
        /// </summary>
        public void updateCellDetails(int bindex, int bimage, int mindex, int mimage, int findex, int fimage, int doorindex, int dooroffset, int faframe, int fatick, int maframe, int matick, int taimage, int taoffset, int taframes, int light)
        {
            this.txt_BackIndex.Text = bindex.ToString();
            // The flag bits are masked off before the value is shown minus one. For example, a
            // bimage whose masked value is 5 shows 4, and a masked value of 0 shows -1.
            this.txt_BackImage.Text = (((bimage & 131071) - 1).ToString());
            this.txt_MiddleIndex.Text = mindex.ToString();
            this.txt_MiddleImage.Text = mimage.ToString();
            this.txt_FrontIndex.Text = findex.ToString();
            this.txt_FrontImage.Text = ((fimage & 32767) - 1).ToString();
            this.txt_DoorIndex.Text = doorindex.ToString();
            this.txt_dooroffset.Text = dooroffset.ToString();
            // The high-wall bit lies outside the 131071 mask, so setting it does not change the
            // displayed back image number.
            if ((bimage & 536870912) != 0)
                this.checkBox_HighWall.Checked = true;
            else
                this.checkBox_HighWall.Checked = false;
            if ((fimage & 32768) != 0)
                this.checkBox_LowWall.Checked = true;
            else
                this.checkBox_LowWall.Checked = false;
            // A masked value of 0 means there is no back image to draw, so the preview is cleared
            // instead of calling DrawBitmap with -1.
            if ((bimage & 131071) == 0)
            {
                this.pictureBox_BackImage.Image = (Image)null;
            }
            else
            {
                // The preview comes from the library selected by bindex, using the same zero-based
                // image number shown in txt_BackImage; a bindex with no library shows the blank
                // placeholder, as a missing library file does.
                this.pictureBox_BackImage.Image = bindex >= 0 && bindex < Libraries.MapLibs.Length ? (Image)Libraries.MapLibs[bindex].DrawBitmap((bimage & 131071) - 1) : Client.MirGraphics.MLibrary.Placeholder;
            }
        }

        private void txt_BackIndex_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // Programmatic Text assignments in updateCellDetails also raise this event. The focus
            // test limits updates to typing by the user, so filling the dialog does not write
            // values back to the editor.
            if (textBox == null || !textBox.Focused)
                return;
            short result;
            // Empty text, non-numbers and values outside -32768..32767 fail to parse. The box
            // stays red and nothing is sent until the text becomes valid.
            if (!short.TryParse(textBox.Text, out result))
            {
                textBox.BackColor = Color.Red;
            }
            else
            {
                textBox.BackColor = SystemColors.Window;
                Program.Form.updateCellDetail_BackIndex(result);
            }
        }

        private void txt_BackImage_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null || !textBox.Focused)
            {
                return;
            }
            int result;
            if (!int.TryParse(textBox.Text, out result))
            {
                textBox.BackColor = Color.Red;
            }
            else
            {
                textBox.BackColor = SystemColors.Window;
                // This undoes the minus one applied for display. Typing 4 sends 5, which matches a
                // masked stored value of 5.
                result++;
                Program.Form.updateCellDetail_BackImage(result);
            }
        }

        private void txt_MiddleIndex_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null || !textBox.Focused)
            {
                return;
            }
            short result;
            if (!short.TryParse(textBox.Text, out result))
            {
                textBox.BackColor = Color.Red;
            }
            else
            {
                textBox.BackColor = SystemColors.Window;
                Program.Form.updateCellDetail_MiddleIndex(result);
            }
        }

        private void txt_MiddleImage_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null || !textBox.Focused)
            {
                return;
            }
            short result;
            if (!short.TryParse(textBox.Text, out result))
            {
                textBox.BackColor = Color.Red;
            }
            else
            {
                textBox.BackColor = SystemColors.Window;
                Program.Form.updateCellDetail_MiddleImage(result);
            }
        }

        private void txt_FrontIndex_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null || !textBox.Focused)
            {
                return;
            }
            short result;
            if (!short.TryParse(textBox.Text, out result))
            {
                textBox.BackColor = Color.Red;
            }
            else
            {
                textBox.BackColor = SystemColors.Window;
                Program.Form.updateCellDetail_FrontIndex(result);
            }
        }

        private void txt_FrontImage_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null || !textBox.Focused)
            {
                return;
            }
            short result;
            if (!short.TryParse(textBox.Text, out result))
            {
                textBox.BackColor = Color.Red;
            }
            else
            {
                textBox.BackColor = SystemColors.Window;
                // This reverses the minus one that updateCellDetails applies to the masked front
                // image value.
                result++;
                Program.Form.updateCellDetail_FrontImage(result);
            }
        }

        private void txt_DoorIndex_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null || !textBox.Focused)
            {
                return;
            }
            // A byte accepts only 0..255. A negative value, or one such as 300, turns the box red
            // and is not sent.
            byte result;
            if (!byte.TryParse(textBox.Text, out result))
            {
                textBox.BackColor = Color.Red;
            }
            else
            {
                textBox.BackColor = SystemColors.Window;
                Program.Form.updateCellDetail_DoorIndex(result);
            }
        }

        private void txt_dooroffset_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null || !textBox.Focused)
            {
                return;
            }
            byte result;
            if (!byte.TryParse(textBox.Text, out result))
            {
                textBox.BackColor = Color.Red;
            }

            else
            {
                textBox.BackColor = SystemColors.Window;
                Program.Form.updateCellDetail_DoorOffset(result);
            }
        }

        /// <summary>
        /// Disposes only the components container when disposing is true. The base class then
        /// disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Sets up the layout and wires each text box to its TextChanged handler. The wall check
        /// boxes are disabled, so they only show the flags read in updateCellDetails. The preview
        /// uses AutoSize, so it resizes to each drawn bitmap.
        /// </summary>
        private void InitializeComponent()
        {
            this.txt_BackIndex = new System.Windows.Forms.TextBox();
            this.label_BackIndex = new System.Windows.Forms.Label();
            this.label_BackImage = new System.Windows.Forms.Label();
            this.txt_BackImage = new System.Windows.Forms.TextBox();
            this.label_MiddleImage = new System.Windows.Forms.Label();
            this.txt_MiddleImage = new System.Windows.Forms.TextBox();
            this.label_MiddleIndex = new System.Windows.Forms.Label();
            this.txt_MiddleIndex = new System.Windows.Forms.TextBox();
            this.label_FrontImage = new System.Windows.Forms.Label();
            this.txt_FrontImage = new System.Windows.Forms.TextBox();
            this.label_FrontIndex = new System.Windows.Forms.Label();
            this.txt_FrontIndex = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_dooroffset = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_DoorIndex = new System.Windows.Forms.TextBox();
            this.checkBox_LowWall = new System.Windows.Forms.CheckBox();
            this.checkBox_HighWall = new System.Windows.Forms.CheckBox();
            this.checkBox_ShowFrontImage = new System.Windows.Forms.CheckBox();
            this.pictureBox_BackImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_BackImage)).BeginInit();
            this.SuspendLayout();
            // 
            // txt_BackIndex
            // 
            this.txt_BackIndex.Location = new System.Drawing.Point(88, 6);
            this.txt_BackIndex.Name = "txt_BackIndex";
            this.txt_BackIndex.Size = new System.Drawing.Size(50, 20);
            this.txt_BackIndex.TabIndex = 0;
            this.txt_BackIndex.TextChanged += new System.EventHandler(this.txt_BackIndex_TextChanged);
            // 
            // label_BackIndex
            // 
            this.label_BackIndex.AutoSize = true;
            this.label_BackIndex.Location = new System.Drawing.Point(12, 9);
            this.label_BackIndex.Name = "label_BackIndex";
            this.label_BackIndex.Size = new System.Drawing.Size(58, 13);
            this.label_BackIndex.TabIndex = 1;
            this.label_BackIndex.Text = "BackIndex";
            // 
            // label_BackImage
            // 
            this.label_BackImage.AutoSize = true;
            this.label_BackImage.Location = new System.Drawing.Point(12, 32);
            this.label_BackImage.Name = "label_BackImage";
            this.label_BackImage.Size = new System.Drawing.Size(61, 13);
            this.label_BackImage.TabIndex = 3;
            this.label_BackImage.Text = "BackImage";
            // 
            // txt_BackImage
            // 
            this.txt_BackImage.Location = new System.Drawing.Point(88, 29);
            this.txt_BackImage.Name = "txt_BackImage";
            this.txt_BackImage.Size = new System.Drawing.Size(50, 20);
            this.txt_BackImage.TabIndex = 2;
            this.txt_BackImage.TextChanged += new System.EventHandler(this.txt_BackImage_TextChanged);
            // 
            // label_MiddleImage
            // 
            this.label_MiddleImage.AutoSize = true;
            this.label_MiddleImage.Location = new System.Drawing.Point(12, 87);
            this.label_MiddleImage.Name = "label_MiddleImage";
            this.label_MiddleImage.Size = new System.Drawing.Size(67, 13);
            this.label_MiddleImage.TabIndex = 7;
            this.label_MiddleImage.Text = "MiddleImage";
            // 
            // txt_MiddleImage
            // 
            this.txt_MiddleImage.Location = new System.Drawing.Point(88, 84);
            this.txt_MiddleImage.Name = "txt_MiddleImage";
            this.txt_MiddleImage.Size = new System.Drawing.Size(50, 20);
            this.txt_MiddleImage.TabIndex = 6;
            this.txt_MiddleImage.TextChanged += new System.EventHandler(this.txt_MiddleImage_TextChanged);
            // 
            // label_MiddleIndex
            // 
            this.label_MiddleIndex.AutoSize = true;
            this.label_MiddleIndex.Location = new System.Drawing.Point(12, 64);
            this.label_MiddleIndex.Name = "label_MiddleIndex";
            this.label_MiddleIndex.Size = new System.Drawing.Size(64, 13);
            this.label_MiddleIndex.TabIndex = 5;
            this.label_MiddleIndex.Text = "MiddleIndex";
            // 
            // txt_MiddleIndex
            // 
            this.txt_MiddleIndex.Location = new System.Drawing.Point(88, 61);
            this.txt_MiddleIndex.Name = "txt_MiddleIndex";
            this.txt_MiddleIndex.Size = new System.Drawing.Size(50, 20);
            this.txt_MiddleIndex.TabIndex = 4;
            this.txt_MiddleIndex.TextChanged += new System.EventHandler(this.txt_MiddleIndex_TextChanged);
            // 
            // label_FrontImage
            // 
            this.label_FrontImage.AutoSize = true;
            this.label_FrontImage.Location = new System.Drawing.Point(12, 142);
            this.label_FrontImage.Name = "label_FrontImage";
            this.label_FrontImage.Size = new System.Drawing.Size(60, 13);
            this.label_FrontImage.TabIndex = 11;
            this.label_FrontImage.Text = "FrontImage";
            // 
            // txt_FrontImage
            // 
            this.txt_FrontImage.Location = new System.Drawing.Point(88, 139);
            this.txt_FrontImage.Name = "txt_FrontImage";
            this.txt_FrontImage.Size = new System.Drawing.Size(50, 20);
            this.txt_FrontImage.TabIndex = 10;
            this.txt_FrontImage.TextChanged += new System.EventHandler(this.txt_FrontImage_TextChanged);
            // 
            // label_FrontIndex
            // 
            this.label_FrontIndex.AutoSize = true;
            this.label_FrontIndex.Location = new System.Drawing.Point(12, 119);
            this.label_FrontIndex.Name = "label_FrontIndex";
            this.label_FrontIndex.Size = new System.Drawing.Size(57, 13);
            this.label_FrontIndex.TabIndex = 9;
            this.label_FrontIndex.Text = "FrontIndex";
            // 
            // txt_FrontIndex
            // 
            this.txt_FrontIndex.Location = new System.Drawing.Point(88, 116);
            this.txt_FrontIndex.Name = "txt_FrontIndex";
            this.txt_FrontIndex.Size = new System.Drawing.Size(50, 20);
            this.txt_FrontIndex.TabIndex = 8;
            this.txt_FrontIndex.TextChanged += new System.EventHandler(this.txt_FrontIndex_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 193);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "DoorOffset";
            // 
            // txt_dooroffset
            // 
            this.txt_dooroffset.Location = new System.Drawing.Point(89, 190);
            this.txt_dooroffset.Name = "txt_dooroffset";
            this.txt_dooroffset.Size = new System.Drawing.Size(50, 20);
            this.txt_dooroffset.TabIndex = 14;
            this.txt_dooroffset.TextChanged += new System.EventHandler(this.txt_dooroffset_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 170);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "DoorIndex";
            // 
            // txt_DoorIndex
            // 
            this.txt_DoorIndex.Location = new System.Drawing.Point(89, 167);
            this.txt_DoorIndex.Name = "txt_DoorIndex";
            this.txt_DoorIndex.Size = new System.Drawing.Size(50, 20);
            this.txt_DoorIndex.TabIndex = 12;
            this.txt_DoorIndex.TextChanged += new System.EventHandler(this.txt_DoorIndex_TextChanged);
            // 
            // checkBox_LowWall
            // 
            this.checkBox_LowWall.AutoSize = true;
            this.checkBox_LowWall.Enabled = false;
            this.checkBox_LowWall.Location = new System.Drawing.Point(142, 143);
            this.checkBox_LowWall.Name = "checkBox_LowWall";
            this.checkBox_LowWall.Size = new System.Drawing.Size(15, 14);
            this.checkBox_LowWall.TabIndex = 16;
            this.checkBox_LowWall.UseVisualStyleBackColor = true;
            // 
            // checkBox_HighWall
            // 
            this.checkBox_HighWall.AutoSize = true;
            this.checkBox_HighWall.Enabled = false;
            this.checkBox_HighWall.Location = new System.Drawing.Point(142, 33);
            this.checkBox_HighWall.Name = "checkBox_HighWall";
            this.checkBox_HighWall.Size = new System.Drawing.Size(15, 14);
            this.checkBox_HighWall.TabIndex = 17;
            this.checkBox_HighWall.UseVisualStyleBackColor = true;
            // 
            // checkBox_ShowFrontImage
            // 
            this.checkBox_ShowFrontImage.AutoSize = true;
            this.checkBox_ShowFrontImage.Checked = true;
            this.checkBox_ShowFrontImage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_ShowFrontImage.Location = new System.Drawing.Point(319, 190);
            this.checkBox_ShowFrontImage.Name = "checkBox_ShowFrontImage";
            this.checkBox_ShowFrontImage.Size = new System.Drawing.Size(15, 14);
            this.checkBox_ShowFrontImage.TabIndex = 18;
            this.checkBox_ShowFrontImage.UseVisualStyleBackColor = true;
            // 
            // pictureBox_BackImage
            // 
            this.pictureBox_BackImage.Location = new System.Drawing.Point(163, 12);
            this.pictureBox_BackImage.Name = "pictureBox_BackImage";
            this.pictureBox_BackImage.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_BackImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox_BackImage.TabIndex = 19;
            this.pictureBox_BackImage.TabStop = false;
            // 
            // CellDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(346, 217);
            this.Controls.Add(this.pictureBox_BackImage);
            this.Controls.Add(this.checkBox_ShowFrontImage);
            this.Controls.Add(this.checkBox_HighWall);
            this.Controls.Add(this.checkBox_LowWall);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_dooroffset);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_DoorIndex);
            this.Controls.Add(this.label_FrontImage);
            this.Controls.Add(this.txt_FrontImage);
            this.Controls.Add(this.label_FrontIndex);
            this.Controls.Add(this.txt_FrontIndex);
            this.Controls.Add(this.label_MiddleImage);
            this.Controls.Add(this.txt_MiddleImage);
            this.Controls.Add(this.label_MiddleIndex);
            this.Controls.Add(this.txt_MiddleIndex);
            this.Controls.Add(this.label_BackImage);
            this.Controls.Add(this.txt_BackImage);
            this.Controls.Add(this.label_BackIndex);
            this.Controls.Add(this.txt_BackIndex);
            this.Name = "CellDetail";
            this.Text = "CellDetail";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_BackImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
