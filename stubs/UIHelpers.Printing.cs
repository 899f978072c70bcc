// Stand-in for the host's UIHelpers library: plain Windows Forms replacements for its controls and dialogs.
// This file: printing. A report is not sent to a printer; Print writes it as a plain text file that a person can
// read, in the folder named by the environment variable PDAQTEST_PRINT_DIR, or else in the temp folder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace UIHelpers
{
    public class PrintableHeader
    {
        public PrintableHeader(string title)
        {
            Title = title;
        }

        public string Title { get; private set; }
    }

    public class PrintableSection
    {
        public PrintableSection(string title, Image icon)
        {
            Title = title;
            Icon = icon;
            SectionItems = new List<PrintableSectionItem>();
        }

        public string Title { get; private set; }
        public Image Icon { get; private set; }
        public List<PrintableSectionItem> SectionItems { get; private set; }
    }

    public class PrintableSectionItem
    {
        public PrintableSectionItem(string name, string value) : this(name, value, null)
        {
        }

        public PrintableSectionItem(string name, string value, Image image)
        {
            Name = name;
            Value = value;
            Image = image;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
        public Image Image { get; private set; }
    }

    public class PrintUtility
    {
        /// <summary>The environment variable that names the folder reports are written to.</summary>
        public const string FolderVariable = "PDAQTEST_PRINT_DIR";
        const int kMaxNameWidth = 24;

        public PrintUtility()
        {
            Sections = new List<PrintableSection>();
        }

        public PrintableHeader Header { get; set; }
        public List<PrintableSection> Sections { get; private set; }

        /// <summary>Writes the report to "&lt;title&gt; &lt;date-time&gt;.txt" in the report folder.</summary>
        public void Print()
        {
            string folder = Environment.GetEnvironmentVariable(FolderVariable);
            if (string.IsNullOrWhiteSpace(folder))
                folder = Path.GetTempPath();
            Directory.CreateDirectory(folder);
            string title = Header == null || string.IsNullOrEmpty(Header.Title) ? "Report" : Header.Title;
            string safeTitle = new string(title.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray());
            string path = Path.Combine(folder, safeTitle + " " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss-fff") + ".txt");
            File.WriteAllText(path, MakeText(title), Encoding.UTF8);
            Console.WriteLine("Printed \"" + title + "\" to " + path);
        }

        string MakeText(string title)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(title);
            text.AppendLine(new string('=', title.Length));
            text.AppendLine("Printed " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            foreach (PrintableSection section in Sections)
            {
                string sectionTitle = section.Title ?? "";
                text.AppendLine();
                text.AppendLine(sectionTitle);
                text.AppendLine(new string('-', sectionTitle.Length));
                // Values line up after the longest name that fits kMaxNameWidth; longer names get a line of their own.
                int width = section.SectionItems.Select(i => (i.Name ?? "").Length + 1).Where(n => n <= kMaxNameWidth).DefaultIfEmpty(0).Max();
                foreach (PrintableSectionItem item in section.SectionItems)
                {
                    string name = (item.Name ?? "") + ":";
                    string[] lines = (item.Value ?? "").Replace("\r\n", "\n").Split('\n');
                    string indent = new string(' ', 2 + width + 1);
                    int first = 0;
                    if (name.Length > width)
                    {
                        text.AppendLine("  " + name);
                    }
                    else
                    {
                        text.AppendLine("  " + name.PadRight(width + 1) + lines[0]);
                        first = 1;
                    }
                    for (int i = first; i < lines.Length; i++)
                        text.AppendLine(indent + lines[i]);
                }
            }
            return text.ToString();
        }
    }
}
