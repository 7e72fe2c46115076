using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MagicCube5D
{
    // Stands in for a 3D renderer, which is not rebuilt: the ten faces are drawn flat, 9x9 each.
    class CubeFrame : Form
    {
        public List<List<int>> state = new List<List<int>>();
        public List<STwist> twists = new List<STwist>();
        public List<SMacro> macros = new List<SMacro>();
        public CLoader loader = new CLoader();
        public TextBox input = new TextBox();
        static Brush[] colors = "Red Orange Yellow Lime Blue Magenta White Cyan SaddleBrown Gray".Split()
            .Select(name => new SolidBrush(Color.FromName(name))).ToArray();

        public CubeFrame()
        {
            for (int f = 0; f < 10; f++)
                state.Add(Enumerable.Repeat(f, 81).ToList());
            Text = "MagicCube5D";
            BackColor = Color.Black;
            ClientSize = new Size(610, 270);
            input.Dock = DockStyle.Bottom;
            input.KeyDown += InputKeyDown;
            Controls.Add(input);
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
                if (Twist(CLoader.ReadTwist(input.Text)))
                    input.Clear();
            }
            catch (Exception)
            {
            }
            input.SelectAll();
        }

        public bool Twist(STwist twist)
        {
            int axis = twist.Face % 5, a1 = twist.Axis1, a2 = twist.Axis2;
            if (a1 == a2 || a1 == axis || a2 == axis || a1 > 4 || a2 > 4)
                return false;
            List<List<int>> turned = state.Select(face => face.ToList()).ToList();
            for (int f = 0; f < 10; f++)
                for (int i = 0; i < 81; i++)
                {
                    // -3 or 3 on the face's axis, -2, 0 or 2 on the others
                    int[] x = new int[5];
                    for (int a = 0, n = i; a < 5; a++)
                        if (a == f % 5)
                            x[a] = f < 5 ? -3 : 3;
                        else
                        {
                            x[a] = n % 3 * 2 - 2;
                            n /= 3;
                        }
                    // slice 0 at the face, 1 in the middle, 2 far
                    if (axis >= 0 && ((twist.SliceMask >> 1 - Math.Sign(twist.Face < 5 ? -x[axis] : x[axis])) & 1) == 0)
                        continue;
                    int x1 = x[a1];
                    x[a1] = -x[a2];
                    x[a2] = x1;
                    int g = 0, k = 0;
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
            for (int f = 0; f < 10; f++)
                for (int i = 0; i < 81; i++)
                {
                    int column = i % 3 + i / 9 % 3 * 3, row = i / 3 % 3 + i / 27 * 3;
                    e.Graphics.FillRectangle(colors[state[f][i]], f % 5 * 122 + column * 12 + column / 3 * 3 + 5,
                        f / 5 * 122 + row * 12 + row / 3 * 3 + 5, 11, 11);
                }
        }
    }
}
