/*
 * Saves and loads a puzzle's state and twist history as text files, and writes macros to a fixed
 * file. Save writes a tab-separated header, one line of digits per state row, then the twists
 * through WriteTwists. Load checks the header, reads ten rows, hands the rest to ReadTwists, then
 * fills the caller's lists. The name accepted in the last dialog is kept in fileName, so a plain
 * Save reuses it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MagicCube5D
{
    partial class CLoader
    {
        public void Save(List<List<int>> state, List<STwist> twists, bool saveas)
        {
            string fileName = GetSaveFileName(saveas);
            // A cancelled dialog makes Ask return an empty string, so nothing is written.
            if ("" == fileName)
                return;

            StreamWriter sw = File.CreateText(fileName);
            string header = "MagicCube5D\tVersion1\t" + Convert.ToString(twists.Count);
            sw.WriteLine(header);
            for (int i = 0; i < state.Count; i++)
            {
                // Values are joined with no separator, and Load reads one character per value, so
                // only single-digit values read back correctly.
                string line = "";
                for (int j = 0; j < state[i].Count; j++)
                    line += Convert.ToString(state[i][j]);
                sw.WriteLine(line);
            }
            WriteTwists(sw, twists);
            sw.Close();
        }

        public bool Load(List<List<int>> state, List<STwist> twists)
        {
            string fileName = GetLoadFileName();
            if (!File.Exists(fileName))
                return false;

            StringReader sr = new StringReader(File.ReadAllText(fileName));
            string line = sr.ReadLine();
            IEnumerator parts = line.Split(new char[] { '\t' }).GetEnumerator();

            parts.MoveNext();
            if (!((string)parts.Current).Equals("MagicCube5D"))
            {
                sr.Close();
                return false;
            }

            parts.MoveNext();
            if (!((string)parts.Current).Equals("Version1"))
            {
                sr.Close();
                return false;
            }

            parts.MoveNext();
            Convert.ToInt32((string)parts.Current);

            List<List<int>> rows = new List<List<int>>();
            for (int i = 0; i < 10; i++)
            {
                line = sr.ReadLine();
                List<int> row = new List<int>(line.Length);
                for (int j = 0; j < line.Length; j++)
                    row.Add(Convert.ToInt32(line.Substring(j, 1)));
                rows.Add(row);
            }

            ReadTwists(sr, twists, -1);
            sr.Close();
            // Any parse exception is thrown before either list is cleared, so a bad file leaves
            // the caller's state and twists as they were.
            state.Clear();
            state.AddRange(rows);
            return true;
        }

        public void SaveMacros(List<SMacro> macros)
        {
            // Each macro is written as a header with its name and twist count, followed by its
            // twist lines.
            StreamWriter sw = File.CreateText("MagicCube5D.macros");
            for (int i = 0; i < macros.Count; i++)
            {
                string header = "Macro\t" + macros[i].Name + "\t" + Convert.ToString(macros[i].Twists.Count);
                sw.WriteLine(header);
                WriteTwists(sw, macros[i].Twists);
            }
            sw.Close();
        }

        void WriteTwists(StreamWriter sw, List<STwist> twists)
        {
            string line = "";
            int count = 0;
            for (int i = 0; i < twists.Count; i++)
            {
                STwist twist = twists[i];
                // Face -1 is written as v. A mask other than 1 is added after a colon, so face 2,
                // axes 0 and 3, mask 5 gives 203:5.
                string text = (-1 == twist.Face ? "v" : Convert.ToString(twist.Face))
                    + Convert.ToString(twist.Axis1) + Convert.ToString(twist.Axis2);
                if (1 != twist.SliceMask)
                    text += ":" + Convert.ToString(twist.SliceMask);

                line += text;
                count++;
                // The line ends after ten twists or at the last twist, and an empty list writes
                // nothing.
                if (count < 10 && i != twists.Count - 1)
                {
                    line += "\t";
                }
                else
                {
                    sw.WriteLine(line);
                    line = "";
                    count = 0;
                }
            }
        }

        string fileName = "";

        string Ask(FileDialog dialog)
        {
            // fileName changes only on OK; on cancel the previous name is kept.
            return DialogResult.OK == dialog.ShowDialog() ? fileName = dialog.FileName : "";
        }

        string GetSaveFileName(bool saveas)
        {
            // Prompts on Save As or when no name has been chosen yet.
            return saveas || "" == fileName ? Ask(new SaveFileDialog()) : fileName;
        }

        string GetLoadFileName()
        {
            return Ask(new OpenFileDialog());
        }

        void ReadTwists(TextReader sr, List<STwist> twists, int count)
        {
            List<STwist> read = new List<STwist>();
            string line;
            while (null != (line = sr.ReadLine()))
                foreach (string text in line.Split('\t'))
                    read.Add(ReadTwist(text));
            twists.Clear();
            twists.AddRange(read);
        }

        public static STwist ReadTwist(string text)
        {
            return new STwist {
                Face = 'v' == text[0] ? -1 : Convert.ToInt32(text.Substring(0, 1)),
                Axis1 = Convert.ToInt32(text.Substring(1, 1)),
                Axis2 = Convert.ToInt32(text.Substring(2, 1)),
                SliceMask = text.Length > 3 ? Convert.ToInt32(text.Split(':')[1]) : 1 };
        }
    }
}
