/*
 * A modal dialog asks for one text value, with a caption, a label and an optional starting value.
 * Callers use the static Show method, which builds the dialog, clears the shared answer, runs it
 * modally and disposes it. They then read the static Value. The OK and Cancel handlers write that
 * shared answer, and the OK button stays disabled while the text box is empty. Both panels are
 * painted with the current theme from a shared communicator instance.
 */
namespace MainModule
{
    using CoreTypes;
    using CoreTypes.Internet;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Windows.Forms;


    public class InputDialog : Form
    {
        private IContainer components;
        private Panel panelBottom;
        private Button buttonCancel;
        private Button buttonOk;
        private TextBox textBoxParameter;
        private Label labelParameter;
        private Panel panelBase;
        /// <summary>
        /// Used only by the two Paint handlers, to fill each panel with a part of the current color
        /// theme.
        /// </summary>
        private InternetCommunicator FCommunicator = InternetCommunicator.Self;

        /// <summary>
        /// Shared by every dialog, so Value always reflects the most recently confirmed or
        /// cancelled dialog, not a particular instance.
        /// </summary>
        private static string FValue;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions and texts come from the form's resources through ApplyResources. This
        /// method wires the button, text box and panel handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InputDialog));
            this.panelBottom = new Panel();
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            this.textBoxParameter = new TextBox();
            this.labelParameter = new Label();
            this.panelBase = new Panel();
            this.panelBottom.SuspendLayout();
            this.panelBase.SuspendLayout();
            base.SuspendLayout();
            this.panelBottom.BackColor = SystemColors.ControlLightLight;
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonOk);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Paint += new PaintEventHandler(this.panelBottom_Paint);
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.AutoEllipsis = true;
            this.buttonCancel.BackColor = SystemColors.Control;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.AutoEllipsis = true;
            this.buttonOk.BackColor = SystemColors.Control;
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            resources.ApplyResources(this.textBoxParameter, "textBoxParameter");
            this.textBoxParameter.BackColor = Color.White;
            this.textBoxParameter.Name = "textBoxParameter";
            this.textBoxParameter.TextChanged += new EventHandler(this.textBoxParameter_TextChanged);
            resources.ApplyResources(this.labelParameter, "labelParameter");
            this.labelParameter.BackColor = Color.Transparent;
            this.labelParameter.Name = "labelParameter";
            this.panelBase.Controls.Add(this.textBoxParameter);
            this.panelBase.Controls.Add(this.labelParameter);
            resources.ApplyResources(this.panelBase, "panelBase");
            this.panelBase.Name = "panelBase";
            this.panelBase.Paint += new PaintEventHandler(this.panelBase_Paint);
            base.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            base.Controls.Add(this.panelBase);
            base.Controls.Add(this.panelBottom);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "InputDialog";
            base.TopMost = true;
            this.panelBottom.ResumeLayout(false);
            this.panelBase.ResumeLayout(false);
            this.panelBase.PerformLayout();
            base.ResumeLayout(false);
        }

        public InputDialog(string caption, string paramName, string paramValue)
        {
            // InitializeComponent has to come first, because it creates the controls that the next
            // lines fill in.
            this.InitializeComponent();
            this.Text = caption;
            this.labelParameter.Text = paramName;
            this.textBoxParameter.Text = paramValue;
            // An empty opening text raises no TextChanged, so its check is run here too.
            this.textBoxParameter_TextChanged(this.textBoxParameter, EventArgs.Empty);
            // Focus and select the pre-filled text so typing replaces it.
            this.textBoxParameter.Select();
            this.textBoxParameter.SelectAll();
        }

        public static DialogResult Show(string caption, string paramName, string paramValue, bool hidden = false)
        {
            // The using block disposes the dialog once ShowDialog returns, so the answer can only
            // be read later through the static Value.
            using (InputDialog dialog = new InputDialog(caption, paramName, paramValue))
            {
                // When hidden is true, typed characters are masked with the system password
                // character.
                dialog.textBoxParameter.UseSystemPasswordChar = hidden;
                // Cleared first: closing from the title bar runs no handler and must leave no old answer.
                FValue = null;
                return dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Read after Show returns. Null means the last dialog was cancelled.
        /// </summary>
        public static string Value
        {
            get
            {
                return FValue;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The button's DialogResult of OK closes the modal dialog after this handler has
            // stored the text.
            FValue = this.textBoxParameter.Text;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Escape also lands here because this button is the CancelButton. Closing from the
            // title bar runs neither handler.
            FValue = null;
        }

        private void panelBase_Paint(object sender, PaintEventArgs e)
        {
            this.FCommunicator.DrawTheme(this.FCommunicator.ColorTheme, e.Graphics, (sender as Control).ClientRectangle, ColorThemeObject.SelectControlBackground);
        }

        private void panelBottom_Paint(object sender, PaintEventArgs e)
        {
            // This panel uses the ApplicationBackground part of the theme, while panelBase uses
            // SelectControlBackground.
            this.FCommunicator.DrawTheme(this.FCommunicator.ColorTheme, e.Graphics, (sender as Control).ClientRectangle, ColorThemeObject.ApplicationBackground);
        }

        private void textBoxParameter_TextChanged(object sender, EventArgs e)
        {
            // Confirming needs at least one character. Whitespace still counts.
            this.buttonOk.Enabled = this.textBoxParameter.Text.Length > 0;
        }
    }
}
