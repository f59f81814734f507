/*
 * Modal dialog that asks how to drop a contact and returns the answer as RemoveContactResult
 * flags: hide it, or remove it with optional block and clear. Show stores the contact, refreshes
 * the title and the hide option, then runs ShowDialog. Only an OK close returns the checked
 * options; any other close returns None. The window follows theme and culture changes of the
 * shared InternetCommunicator until Dispose unsubscribes.
 */
using System;
using System.ComponentModel;
using CoreTypes.Internet;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MainModule
{
	/// <summary>
	/// Contacts removing window.
	/// </summary>
	public class RemoveContactWindow : System.Custom.Window.Window
	{
		#region Window Designer

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton radioButtonHide;
		private System.Windows.Forms.Label labelHide;
		private System.Windows.Forms.Label labelRemove;
		private System.Windows.Forms.RadioButton radioButtonRemove;
		private System.Windows.Forms.CheckBox checkBoxClear;
		private System.Windows.Forms.CheckBox checkBoxBlock;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.Panel panelBottom;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveContactWindow));
			this.radioButtonHide = new System.Windows.Forms.RadioButton();
			this.labelHide = new System.Windows.Forms.Label();
			this.labelRemove = new System.Windows.Forms.Label();
			this.radioButtonRemove = new System.Windows.Forms.RadioButton();
			this.checkBoxClear = new System.Windows.Forms.CheckBox();
			this.checkBoxBlock = new System.Windows.Forms.CheckBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.groupBox.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioButtonHide
			// 
			this.radioButtonHide.AutoEllipsis = true;
			this.radioButtonHide.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.radioButtonHide, "radioButtonHide");
			this.radioButtonHide.ForeColor = System.Drawing.SystemColors.ControlText;
			this.radioButtonHide.Name = "radioButtonHide";
			this.radioButtonHide.UseVisualStyleBackColor = false;
			this.radioButtonHide.CheckedChanged += new System.EventHandler(this.radioButtonRemove_CheckedChanged);
			// 
			// labelHide
			// 
			this.labelHide.AutoEllipsis = true;
			this.labelHide.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.labelHide, "labelHide");
			this.labelHide.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelHide.Name = "labelHide";
			// 
			// labelRemove
			// 
			this.labelRemove.AutoEllipsis = true;
			this.labelRemove.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.labelRemove, "labelRemove");
			this.labelRemove.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelRemove.Name = "labelRemove";
			// 
			// radioButtonRemove
			// 
			this.radioButtonRemove.AutoEllipsis = true;
			this.radioButtonRemove.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.radioButtonRemove, "radioButtonRemove");
			this.radioButtonRemove.ForeColor = System.Drawing.SystemColors.ControlText;
			this.radioButtonRemove.Name = "radioButtonRemove";
			this.radioButtonRemove.UseVisualStyleBackColor = false;
			this.radioButtonRemove.CheckedChanged += new System.EventHandler(this.radioButtonRemove_CheckedChanged);
			// 
			// checkBoxClear
			// 
			this.checkBoxClear.AutoEllipsis = true;
			this.checkBoxClear.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.checkBoxClear, "checkBoxClear");
			this.checkBoxClear.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxClear.Name = "checkBoxClear";
			this.checkBoxClear.UseVisualStyleBackColor = false;
			// 
			// checkBoxBlock
			// 
			this.checkBoxBlock.AutoEllipsis = true;
			this.checkBoxBlock.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.checkBoxBlock, "checkBoxBlock");
			this.checkBoxBlock.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxBlock.Name = "checkBoxBlock";
			this.checkBoxBlock.UseVisualStyleBackColor = false;
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.AutoEllipsis = true;
			this.buttonOk.BackColor = System.Drawing.SystemColors.Control;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.AutoEllipsis = true;
			this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// groupBox
			// 
			this.groupBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.groupBox.Controls.Add(this.radioButtonRemove);
			this.groupBox.Controls.Add(this.radioButtonHide);
			this.groupBox.Controls.Add(this.labelHide);
			this.groupBox.Controls.Add(this.checkBoxBlock);
			this.groupBox.Controls.Add(this.labelRemove);
			this.groupBox.Controls.Add(this.checkBoxClear);
			resources.ApplyResources(this.groupBox, "groupBox");
			this.groupBox.Name = "groupBox";
			this.groupBox.TabStop = false;
			// 
			// panelBottom
			// 
			this.panelBottom.BackColor = System.Drawing.Color.Transparent;
			this.panelBottom.Controls.Add(this.buttonCancel);
			this.panelBottom.Controls.Add(this.buttonOk);
			resources.ApplyResources(this.panelBottom, "panelBottom");
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBottom_Paint);
			// 
			// RemoveContactWindow
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.groupBox);
			this.DisposeOnClose = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RemoveContactWindow";
			this.ScreenSnap = false;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBase_Paint);
			this.groupBox.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Shared singleton. The constructor subscribes to its PropertyChanged and Dispose removes
		/// the handler, so the singleton stops holding on to a closed window.
		/// </summary>
		InternetCommunicator FCommunicator = InternetCommunicator.Self;

		/// <summary>
		/// Initializes a new instance of the RemoveContactWindow class
		/// </summary>
		public RemoveContactWindow()
		{
			InitializeComponent();
			FCommunicator.PropertyChanged += new PropertyChangedEventHandler(communicator_PropertyChanged);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Removing a new delegate instance works because delegate removal matches by target
			// and method.
			FCommunicator.PropertyChanged -= new PropertyChangedEventHandler(communicator_PropertyChanged);
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Result contact removing
		/// </summary>
		public RemoveContactResult RemoveContactResult
		{
			get
			{
				// Hide excludes Block and Clear. Remove with both boxes checked gives 2|4|8 = 14.
				// If neither radio button is checked, the result stays None.
				RemoveContactResult result = RemoveContactResult.None;
				if (radioButtonHide.Checked == true)
				{
					result |= RemoveContactResult.Hide;
				}
				else
					if (radioButtonRemove.Checked == true)
					{
						result |= RemoveContactResult.Remove;

						if (checkBoxBlock.Checked == true)
							result |= RemoveContactResult.Block;

						if (checkBoxClear.Checked == true)
							result |= RemoveContactResult.Clear;
					}

				return result;
			}
		}

		CoreTypes.Contact FContact;		

		/// <summary>
		/// Shows removing window modal
		/// </summary>
		public RemoveContactResult Show(CoreTypes.Contact contact)
		{
			FContact = contact;
			// Must follow the FContact assignment, because UpdatewWindowView reads the contact.
			UpdatewWindowView();

			if (ShowDialog() == DialogResult.OK)
				return RemoveContactResult;
			else
				return RemoveContactResult.None;
		}

		/// <summary>
		/// Translate window
		/// </summary>
		public override void Translate(CultureInfo culture)
		{
			base.Translate(culture);
			UpdatewWindowView();
		}

		/// <summary>
		/// Update window view
		/// </summary>
		protected override void UpdatewWindowView()
		{
			// Puts the quoted contact name in place of the "<contact>" placeholder in the title.
			// Hiding is offered only for a visible contact.
			Text = Text.Replace("<contact>", "\"" + FContact.ToString() + "\"");
			radioButtonHide.Enabled = FContact.Visible;
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the modal dialog and lets Show return the selected
			// flags. Cancel already carries DialogResult.Cancel from the designer, so its handler
			// is empty.
			DialogResult = DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
		}

		private void panelBase_Paint(object sender, PaintEventArgs e)
		{
			FCommunicator.DrawTheme(FCommunicator.ColorTheme, e.Graphics, (sender as Control).ClientRectangle, CoreTypes.ColorThemeObject.MainWindowDialog);
		}

		private void panelBottom_Paint(object sender, PaintEventArgs e)
		{
			FCommunicator.DrawTheme(FCommunicator.ColorTheme, e.Graphics, (sender as Control).ClientRectangle, CoreTypes.ColorThemeObject.MainWindowDialogBevelLine);
		}

		private void radioButtonRemove_CheckedChanged(object sender, EventArgs e)
		{
			// Any change of either radio button means a choice exists, so OK is enabled. Block and
			// Clear are usable only while Remove is selected.
			buttonOk.Enabled = true;
			checkBoxBlock.Enabled = radioButtonRemove.Checked;
			checkBoxClear.Enabled = radioButtonRemove.Checked;
		}

		private void communicator_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A theme change reapplies the colors. A culture change re-translates, which also
			// refreshes the title through UpdatewWindowView.
			if (e.PropertyName == "ColorTheme")
			{
				ColorTheme = FCommunicator.ColorTheme;
			}
			else
				if (e.PropertyName == "Culture")
				{
					Translate(FCommunicator.Culture);
				}
		}
	}

	/// <summary>
	/// The answer of the removing window: Hide or Remove, and with Remove also Block and Clear.
	/// </summary>
	[Flags]
	public enum RemoveContactResult
	{
		/// <summary>
		/// The values are distinct powers of two, so they combine with | without overlap.
		/// </summary>
		None = 0,
		Hide = 1,
		Remove = 2,
		Block = 4,
		Clear = 8
	}
}
