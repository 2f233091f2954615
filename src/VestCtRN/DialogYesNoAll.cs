/*
 * A modal dialog built entirely in code, with a label and five buttons that each store their
 * DialogYesNoAllresult in _result and close the form. The constructor is private, so
 * ShowDialogYesNoAll is the only entry point. It shows the dialog over the owner, reads _result
 * once the dialog closes, and disposes the form. Because _result starts as Cancel, closing the
 * window without pressing a button returns Cancel.
 */
using System.Windows.Forms;

namespace VestCtRN
{
	/// <summary>
	/// dialogo modale Sì / No / Sì a tutti / No a tutti / Annulla tutto; chiudere la finestra vale Annulla tutto
	/// </summary>
	internal class DialogYesNoAll : Form
	{
		private DialogYesNoAllresult _result = DialogYesNoAllresult.Cancel;
		private FlowLayoutPanel _pulsanti = new FlowLayoutPanel();

		private DialogYesNoAll(string asCaption, string asText)
		{
			Text = asCaption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			FlowLayoutPanel lPannello = new FlowLayoutPanel();
			lPannello.FlowDirection = FlowDirection.TopDown;
			lPannello.AutoSize = true;
			lPannello.Padding = new Padding(10);
			// A maximum height of 0 leaves the height unlimited, so long text wraps at 600 pixels
			// and the label grows downward.
			lPannello.Controls.Add(new Label { Text = asText, AutoSize = true, MaximumSize = new System.Drawing.Size(600, 0) });
			_pulsanti.AutoSize = true;
			aggiungiPulsante("Sì", DialogYesNoAllresult.Yes);
			aggiungiPulsante("No", DialogYesNoAllresult.No);
			aggiungiPulsante("Sì a tutti", DialogYesNoAllresult.YesAll);
			aggiungiPulsante("No a tutti", DialogYesNoAllresult.NoAll);
			aggiungiPulsante("Annulla tutto", DialogYesNoAllresult.Cancel);
			lPannello.Controls.Add(_pulsanti);
			Controls.Add(lPannello);
		}

		private void aggiungiPulsante(string asTesto, DialogYesNoAllresult aResult)
		{
			Button lb = new Button { Text = asTesto, AutoSize = true };
			// Each call captures its own aResult, so every button reports its own value rather
			// than the last one added.
			lb.Click += delegate { _result = aResult; Close(); };
			_pulsanti.Controls.Add(lb);
		}

		internal static DialogYesNoAllresult ShowDialogYesNoAll(IWin32Window aOwner, string asCaption, string asText)
		{
			using (DialogYesNoAll ld = new DialogYesNoAll(asCaption, asText))
			{
				ld.ShowDialog(aOwner);
				// _result is read after ShowDialog returns but before the using block disposes the
				// form.
				return ld._result;
			}
		}
	}
}
