using System.Linq;
using System.Windows.Forms;
using MagicCube5D;
using NUnit.Framework;

[TestFixture]
public class CubeFrameTests
{
    internal static CubeFrame Typed(params string[] texts)
    {
        CubeFrame frame = new CubeFrame();
        foreach (string text in texts)
        {
            frame.input.Text = text;
            frame.InputKeyDown(null, new KeyEventArgs(Keys.Enter));
        }
        return frame;
    }

    [Test]
    public void RunReturnsWhenTheWindowCloses()
    {
        CubeFrame frame = new CubeFrame();
        frame.Shown += delegate { frame.Close(); };
        frame.Run();
    }

    [Test]
    public void TypedTwistsTurnSlicesAndBadOnesAreRefused()
    {
        CubeFrame solved = new CubeFrame(), frame = Typed("012");
        Assert.AreEqual(new int[] { 7, 1, 1 }, frame.state[1].Take(3));
        Assert.AreEqual(solved.state[5], frame.state[5]);
        for (int c = 0; c < 10; c++)
            Assert.AreEqual(81, frame.state.Sum(face => face.Count(x => x == c)));
        Assert.AreEqual(solved.state, Typed("012", "012", "012", "012").state);
        Assert.AreEqual(Typed("512").state, Typed("012:4").state);
        Assert.AreEqual(Typed("012:7").state, (frame = Typed("v12")).state);
        Assert.AreEqual(solved.state[1], frame.state[2]);
        foreach (string text in new string[] { "003", "0x" })
        {
            frame = Typed(text);
            Assert.AreEqual(solved.state, frame.state);
            Assert.AreEqual(0, frame.twists.Count);
            Assert.AreEqual(text.Length, frame.input.SelectionLength);
        }
    }
}
