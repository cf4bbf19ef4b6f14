/*
 * Drives the gas mixture edit dialog without a user. Edit builds the form on a mixture and types
 * one percentage into each of its eight text boxes, in control order. It then clicks OK and
 * returns the dialog result with the text of the form's last label, which carries the form's
 * message. One test checks that an accepted mixture is stored as fractions of the total. The other
 * checks that a negative share is refused and the mixture is left unchanged.
 */
using System.Linq;
using System.Windows.Forms;
using SPUDBClient;
using Xunit;

namespace CALRATOR.Tests
{
    public class GasMixtureEditFormTests
    {
        // Вводит значения (в процентах) в поля формы, нажимает OK; даёт итог и сообщение формы
        static (DialogResult, string) Edit(GasMixtureTFG gm, params double[] percents)
        {
            using (var form = new GasMixtureEditForm(gm, 100d))
            {
                form.Show();
                var boxes = form.Controls.OfType<TextBox>().ToArray();
                Assert.Equal(8, boxes.Length);
                for (int i = 0; i < boxes.Length; i++)
                    boxes[i].Text = percents[i].ToString();
                form.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                return (form.DialogResult, form.Controls.OfType<Label>().Last().Text);
            }
        }

        [Fact]
        public void AcceptedMixtureComesBackNormalised()
        {
            var gm = new GasMixtureTFG();
            // 180 and 20 give a total of 200, so the stored fractions are 0.9 and 0.1. The
            // expected density at 0 °C is the weighted sum of the two per-component figures, times
            // the factor the test repeats.
            Assert.Equal((DialogResult.OK, ""), Edit(gm, 180, 20, 0, 0, 0, 0, 0, 0));
            Assert.Equal(0.9, gm.Metan, 12);
            Assert.Equal(0.1, gm.Etan, 12);
            Assert.Equal(0.0, gm.Oxigen);
            Assert.Equal((0.9 * 0.7166 + 0.1 * 1.356) * 0.93178, gm.Density_0C, 12);
        }

        [Fact]
        public void NegativeComponentIsRefused()
        {
            var gm = new GasMixtureTFG();
            double metan = gm.Metan;
            var (result, message) = Edit(gm, 100, -1, 0, 0, 0, 0, 0, 0);
            // A refused entry keeps the dialog open (DialogResult.None), and the form's message
            // names the negative value.
            Assert.Equal(DialogResult.None, result);
            Assert.Contains("меньше нуля", message);
            Assert.Equal(metan, gm.Metan);
        }
    }
}
