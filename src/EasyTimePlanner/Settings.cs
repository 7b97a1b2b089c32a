/*
 * Keeps the planner's persisted preferences and saves them to or loads them from an XML file with
 * XmlSerializer. The constructor supplies defaults. Because XmlSerializer builds objects through
 * that constructor, any element missing from a file keeps its default value. Save writes the whole
 * object, and Load returns a populated instance or null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

namespace EasyTimePlanner
{
    [Serializable]
    public class Settings
    {
        public FormWindowState MainWindowState {get;set;}
        public Size MainWindowSize { get; set; }
        public Point MainWindowLocation { get; set; }
        public float FontSize { get; set; }
        public int BackColor1 { get; set; }
        public int ForeColor1 { get; set; }
        public int BackColor2 { get; set; }
        public int ForeColor2 { get; set; }
        public int BackColor3 { get; set; }
        public int ForeColor3 { get; set; }
        public int BackColor4 { get; set; }
        public int ForeColor4 { get; set; }
        public int HotKey { get; set; }
        public int HotKeyModifiers { get; set; }
        public string DefaultFontFamily { get; set; }
        public float DefaultFontSize { get; set; }
        public bool TopMost { get; set; }
        public bool ShowInTaskbar { get; set; }
        public bool MinimizOnClose { get; set; }
        public string DateFormat { get; set; }
        public double SplitterRatioX { get; set; }
        public double SplitterRatioY { get; set; }
        /// <summary>
        /// Defaults give a 600×400 normal window at the origin, 9pt Tahoma, black text on four
        /// distinct light backgrounds, and both splitter ratios at 0.5.
        /// </summary>
        public Settings()
        {
            MainWindowState = FormWindowState.Normal;
            MainWindowSize = new Size(600, 400);
            MainWindowLocation = new Point(0, 0);
            DefaultFontFamily = "Tahoma";
            DefaultFontSize = FontSize = 9;
            FontSize = 9;
            // Colours are stored as ARGB integers so they serialize as plain numbers; turn them
            // back into colours with Color.FromArgb.
            ForeColor1 = ForeColor2 = ForeColor3 = ForeColor4 = Color.Black.ToArgb();
            BackColor1 = Color.Linen.ToArgb();
            BackColor2 = Color.LightGoldenrodYellow.ToArgb();
            BackColor3 = Color.Honeydew.ToArgb();
            BackColor4 = Color.WhiteSmoke.ToArgb();
            DateFormat = "dd.MM.yy";
            SplitterRatioX = SplitterRatioY = 0.5;
        }

        public void Save(string path)
        {
            // Passing false overwrites any existing file instead of appending to it.
            using (StreamWriter w = new StreamWriter(path, false))
            {
                System.Xml.Serialization.XmlSerializer s = new XmlSerializer(GetType());
                s.Serialize(w, this);
            }
        }

        /// <summary>
        /// Returns null both when the file does not exist and when its contents fail to
        /// deserialize, so callers must check for null and fall back to new Settings().
        /// </summary>
        static public Settings Load(string path)
        {
            if (File.Exists(path))
            {
                using(StreamReader w=new StreamReader(path, false))
                {
                    XmlSerializer s = new XmlSerializer(typeof(Settings));
                    try
                    {
                        // Any exception from malformed or incompatible XML is swallowed here, and
                        // control falls through to the null return.
                        return (Settings)s.Deserialize(w);
                    }
                    catch { }
                }
            }
            return null;
        }
    }
}
