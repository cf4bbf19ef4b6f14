/*
 * Lets the user edit a gas mixture's component fractions in a modal dialog. The constructor reads
 * the fractions and names through GetMixture and lays out one label and text box per component,
 * showing each value multiplied by scale. OK parses every box back, divides it by scale and passes
 * the array to LoadMixture. The dialog closes only if that call accepts the array.
 */
using System;
using System.Windows.Forms;


namespace SPUDBClient {
  // Редактор компонентного состава смеси: значения показываются умноженными на scale (100 - проценты)
  public class GasMixtureEditForm : Form {
    private GasMixtureTFG mixture;
    private double scale;
    private TextBox[] textBoxes;
    private Label labelError = new Label();

    public GasMixtureEditForm(GasMixtureTFG gm, double scale) {
      mixture = gm;
      this.scale = scale;
      double[] x;
      string[] names;
      gm.GetMixture(out x, out names);
      textBoxes = new TextBox[x.Length];
      for (int i = 0; i < x.Length; i++) {
        Controls.Add(new Label { Text = names[i], Left = 12, Top = 15 + i * 26, Width = 90 });
        // Rows are 26 px apart. With scale 100, a fraction of 0.85 shows as 85.
        textBoxes[i] = new TextBox { Text = (x[i] * scale).ToString(), Left = 105, Top = 12 + i * 26, Width = 110 };
        Controls.Add(textBoxes[i]);
      }
      int top = 12 + x.Length * 26;
      labelError.SetBounds(12, top, 203, 52);
      labelError.ForeColor = System.Drawing.Color.Red;
      Button buttonOK = new Button { Text = "OK", Left = 12, Top = top + 57, Width = 98 };
      buttonOK.Click += buttonOK_Click;
      Button buttonCancel = new Button { Text = "Отмена", Left = 117, Top = top + 57, Width = 98, DialogResult = DialogResult.Cancel };
      Controls.AddRange(new Control[] { labelError, buttonOK, buttonCancel });
      AcceptButton = buttonOK;
      CancelButton = buttonCancel;
      Text = "Состав газовой смеси";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      // The height fits every component row, the 52 px error label and the button row below it.
      ClientSize = new System.Drawing.Size(227, top + 92);
    }

    // Состав принимается через LoadMixture (нормирует); отказ оставляет окно открытым с его сообщением
    private void buttonOK_Click(object sender, EventArgs e) {
      double[] x = new double[textBoxes.Length];
      for (int i = 0; i < x.Length; i++) {
        // double.TryParse uses the current culture, so the decimal separator must match it. The
        // first unparsable box stops the loop, gets focus, and its text appears in the red label.
        if (!double.TryParse(textBoxes[i].Text, out x[i])) {
          labelError.Text = "Неверное число: " + textBoxes[i].Text;
          textBoxes[i].Focus();
          return;
        }
        // Dividing by scale restores the stored unit: 85 typed with scale 100 becomes 0.85.
        x[i] /= scale;
      }
      try {
        mixture.LoadMixture(x);
      }
      catch (ArgumentException ex) {
        labelError.Text = ex.Message;
        return;
      }
      // Setting DialogResult closes the modal dialog. Cancel closes through the button's own
      // DialogResult and never touches the mixture.
      DialogResult = DialogResult.OK;
    }
  }
}
