/*
 * NUnit tests drive CubeFrame through its text box and menus. Type presses Enter for each text,
 * and Click performs a menu item, answering its modal dialog from a timer when a path is given.
 * They check which twists are accepted, the save format, reloading and macro saving.
 */
using System.IO;
using System.Windows.Forms;
using MagicCube5D;
using NUnit.Framework;

public class CubeFrameTests
{
    static CubeFrame Type(CubeFrame frame, params string[] texts)
    {
        foreach (string text in texts)
        {
            frame.input.Text = text;
            frame.InputKeyDown(null, new KeyEventArgs(Keys.Enter));
        }
        return frame;
    }

    static CubeFrame Click(CubeFrame frame, int menu, int item, string answer = null)
    {
        // The menu action blocks in its modal dialog, so the tick fills the dialog's focused
        // control and accepts it; with no answer the timer never starts.
        Timer timer = new Timer { Enabled = answer != null };
        timer.Tick += delegate
        {
            timer.Stop();
            Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
            dialog.ActiveControl.Text = answer;
            dialog.AcceptButton.PerformClick();
        };
        frame.Menu.MenuItems[menu].MenuItems[item].PerformClick();
        // Stopping here keeps a timer that never fired from answering a later dialog.
        timer.Stop();
        return frame;
    }

    [Test]
    public void RunReturnsWhenTheWindowCloses()
    {
        CubeFrame frame = new CubeFrame();
        // Closing on Shown lets Application.Run return.
        frame.Shown += delegate { frame.Close(); };
        frame.Run();
    }

    [Test]
    public void TypedTwistsTurnSlicesAndBadOnesAreRefused()
    {
        CubeFrame solved = new CubeFrame(), frame = Type(new CubeFrame(), "012:6");
        // Stickers 1 and 2 of face 1 take colour 7, while sticker 0, in the layer beside face 0,
        // keeps colour 1.
        Assert.AreEqual(new int[] { 1, 7, 7 }, frame.state[1].GetRange(0, 3));
        // The three repeated twists restore the solved state, and the three texts after them are
        // refused, so the log holds four twists.
        Assert.AreEqual(solved.state, Type(frame, "512:3", "512:3", "512:3", "003", "022", "0x").state);
        Assert.AreEqual(4, frame.twists.Count);
        Assert.AreEqual(solved.state[1], Type(new CubeFrame(), "v12").state[2]);
    }

    [Test]
    public void FileMenuWritesAndRestoresTheLog()
    {
        string path = Path.GetTempPath() + Path.GetRandomFileName();
        CubeFrame frame = Click(Type(new CubeFrame(), "012", "123:3"), 0, 2, path), opened = Click(new CubeFrame(), 0, 0, path);
        // A tab-separated header ending in the twist count, one digit line per face, then all
        // twists on one tab-separated line.
        Assert.AreEqual("MagicCube5D\tVersion1\t2\n" + string.Join("\n", frame.state.ConvertAll(string.Concat)) + "\n012\t123:3\n",
            File.ReadAllText(path));
        Assert.AreEqual(frame.state, opened.state);
        Assert.AreEqual(frame.twists, opened.twists);
        // The opened file's header now counts three twists, so Save wrote back to that file.
        Click(Type(opened, "v12"), 0, 1, path + "x");
        Assert.AreEqual("MagicCube5D\tVersion1\t3", File.ReadAllLines(path)[0]);
        // An extra line the loader rejects leaves the fresh frame solved and its log empty.
        File.AppendAllText(path, "0");
        Assert.IsEmpty(Click(frame = new CubeFrame(), 0, 0, path).twists);
        Assert.AreEqual(new CubeFrame().state, frame.state);
        File.Delete(path);
    }

    [Test]
    public void EndMacroSavesTheTwistsSinceStartMacro()
    {
        Directory.SetCurrentDirectory(Path.GetTempPath());
        // This End Macro comes before any Start Macro, so the file ends up holding only Macro1.
        CubeFrame frame = Click(Type(new CubeFrame(), "123"), 1, 1);
        Click(Type(Click(frame, 1, 0), "012", "v34"), 1, 1);
        Assert.AreEqual(new string[] { "Macro\tMacro1\t2", "012\tv34" }, File.ReadAllLines("MagicCube5D.macros"));
    }
}
