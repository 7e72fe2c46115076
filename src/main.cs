/*
 * Enables Windows Forms visual styles, then runs a CubeFrame and returns 0 once it finishes.
 */
using System;

namespace MagicCube5D
{
    class main
    {
        [STAThread]
        static int Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            CubeFrame frame = new CubeFrame();

            frame.Run();

            return 0;

        }
    }
}
