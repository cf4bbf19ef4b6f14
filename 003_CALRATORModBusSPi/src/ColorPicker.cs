/*
 * Hands out colors from a fixed palette in a repeating cycle, one per GetNextColor call; each
 * picker keeps its own position, while all instances share the palette.
 */
namespace CALRATOR.ModBus.SPISC 
{
    internal class ColorPicker 
    {
        /// <summary>
        /// Entries are returned in this order, and some values appear twice, so a color can repeat
        /// within one cycle.
        /// </summary>
        static readonly System.Drawing.Color[] S_Colors = new System.Drawing.Color[] 
        {
            System.Drawing.Color.FromArgb(184, 204, 228),
            System.Drawing.Color.FromArgb(255, 255, 102),
            System.Drawing.Color.FromArgb(255, 192, 0),

            System.Drawing.Color.FromArgb(197, 217, 241),
            System.Drawing.Color.FromArgb(250, 191, 143),
            System.Drawing.Color.FromArgb(153, 255, 153),
            System.Drawing.Color.FromArgb(197, 217, 241),

            System.Drawing.Color.FromArgb(255, 255, 0),
            System.Drawing.Color.FromArgb(153, 255, 153),

            System.Drawing.Color.FromArgb(0, 255, 0),
            System.Drawing.Color.FromArgb(235, 241, 222),
  
            System.Drawing.Color.LightGreen,
            System.Drawing.Color.LimeGreen,
            System.Drawing.Color.LightYellow,

	        System.Drawing.Color.Yellow,
            System.Drawing.Color.Orange,
            System.Drawing.Color.DarkOrange,
        };

        /// <summary>
        /// Starts at -1 so the first call returns index 0.
        /// </summary>
        int curColor = -1;

        public ColorPicker()
        {

        }

        public System.Drawing.Color GetNextColor()
        {
            curColor++;

            // With 17 entries, the 18th call reaches 17 and wraps back to the first color.
            if (curColor == S_Colors.Length)
            {
                curColor = 0;
            }

	        return S_Colors[curColor];
            
        }
    }
}
