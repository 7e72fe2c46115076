/*
 * Holds a five-axis 3×3×3×3×3 cube as ten faces of 81 colour indices. It applies quarter-turn
 * twists typed into the bottom text box and paints the faces as flat grids. Twist builds a fresh
 * copy of state, appends to the twists log and repaints, and OnPaint reads state directly. The
 * File menu hands state and twists to the loader, and the Macros menu records the twists made
 * between Start Macro and End Macro.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MagicCube5D
{
    // Draws the faces flat in place of a 3D renderer, which is not rebuilt.
    class CubeFrame : Form
    {
        /// <summary>
        /// Face f lies on axis f % 5, at the negative end when f is below 5; sticker i stores its
        /// other four coordinates as base-3 digits, lowest axis first.
        /// </summary>
        public List<List<int>> state = new List<List<int>>();
        public List<STwist> twists = new List<STwist>();
        List<SMacro> macros = new List<SMacro>();
        CLoader loader = new CLoader();
        /// <summary>
        /// -1 means no macro is being recorded; otherwise it holds the twist count at the moment
        /// Start Macro was chosen.
        /// </summary>
        int macroStart = -1;
        public TextBox input = new TextBox();
        /// <summary>
        /// Indexed by sticker value, so every value in state must stay in 0 to 9.
        /// </summary>
        static Brush[] colors = "Red Orange Yellow Lime Blue Magenta White Cyan Brown Black".Split()
            .Select(name => new SolidBrush(Color.FromName(name))).ToArray();

        public CubeFrame()
        {
            for (int f = 0; f < 10; f++)
                state.Add(Enumerable.Repeat(f, 81).ToList());
            ClientSize = new Size(570, 250);
            input.Dock = DockStyle.Bottom;
            input.KeyDown += InputKeyDown;
            Controls.Add(input);
            Menu = new MainMenu(new MenuItem[] { new MenuItem("&File", new MenuItem[] {
                new MenuItem("&Open", delegate { try { loader.Load(state, twists); } catch { } Invalidate(); }),
                new MenuItem("&Save", delegate { loader.Save(state, twists, false); }),
                new MenuItem("Save &As", delegate { loader.Save(state, twists, true); }) }),
                new MenuItem("&Macros", new MenuItem[] {
                new MenuItem("&Start Macro", delegate { macroStart = twists.Count; }),
                new MenuItem("&End Macro", delegate
                {
                    // End Macro without a prior Start Macro adds and saves nothing.
                    if (macroStart < 0)
                        return;
                    macros.Add(new SMacro { Name = "Macro" + (macros.Count + 1), Twists = twists.Skip(macroStart).ToList() });
                    macroStart = -1;
                    loader.SaveMacros(macros);
                }) }) });
        }

        public void Run()
        {
            Application.Run(this);
        }

        public void InputKeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Enter != e.KeyCode)
                return;
            try
            {
                // The text is cleared only when the twist is accepted; a parse failure is
                // swallowed and the text stays.
                if (Twist(CLoader.ReadTwist(input.Text)))
                    input.Clear();
            }
            catch
            {
            }
        }

        public bool Twist(STwist twist)
        {
            int axis = twist.Face % 5, a1 = twist.Axis1, a2 = twist.Axis2;
            // The turning plane needs two distinct axes, and neither may be the twisted face's own
            // axis.
            if (a1 == a2 || a1 == axis || a2 == axis)
                return false;
            // Reads come from the old state and writes go to a deep copy, so stickers outside the
            // turned layers keep their colour and no write disturbs a later read.
            List<List<int>> turned = state.ConvertAll(face => face.ToList());
            for (int f = 0; f < 10; f++)
                for (int i = 0; i < 81; i++)
                {
                    int[] x = new int[5];
                    for (int a = 0, n = i; a < 5; a++)
                        if (a != f % 5)
                        {
                            // Digits 0, 1 and 2 map to coordinates -2, 0 and 2; the face's own
                            // axis then gets -3 or 3.
                            x[a] = n % 3 * 2 - 2;
                            n /= 3;
                        }
                    x[f % 5] = f < 5 ? -3 : 3;
                    // Bit 0 of SliceMask is the layer at the twisted face, bit 1 the middle layer,
                    // bit 2 the far layer: for face 0, x = -2 is negated to 2, its sign is 1, and
                    // it tests bit 0. A negative axis skips this test, so every sticker turns.
                    if (axis >= 0 && ((twist.SliceMask >> 1 - Math.Sign(twist.Face < 5 ? -x[axis] : x[axis])) & 1) == 0)
                        continue;
                    int x1 = x[a1];
                    x[a1] = -x[a2];
                    x[a2] = x1;
                    int g = 0, k = 0;
                    // Re-encodes from the highest axis down, undoing the decode: index 5 on face 0
                    // decodes to (2, 0, -2, -2) on axes 1 to 4, and k runs 0, 0, 1, 5.
                    for (int a = 4; a >= 0; a--)
                        if (Math.Abs(x[a]) == 3)
                            g = x[a] > 0 ? a + 5 : a;
                        else
                            k = k * 3 + x[a] / 2 + 1;
                    turned[g][k] = state[f][i];
                }
            state = turned;
            twists.Add(twist);
            Invalidate();
            return true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Face f sits at column f % 5 and row f / 5, 114 px apart; inside it the four digits
            // form a 3×3 grid of 3×3 blocks, 12 px per cell with a 1 px gap.
            for (int f = 0; f < 10; f++)
                for (int i = 0; i < 81; i++)
                    e.Graphics.FillRectangle(colors[state[f][i]], f % 5 * 114 + (i % 3 + i / 9 % 3 * 3) * 12 + 5,
                        f / 5 * 114 + (i / 3 % 3 + i / 27 * 3) * 12 + 5, 11, 11);
        }
    }
}
