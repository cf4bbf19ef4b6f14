// Заглушка: заменяет Microsoft Excel (Excel.Application по COM) - только то, что вызывает DataExporterExcel.
// Хранит записанные ячейки; Save пишет их в файл текстом: строка листа - строка файла, ячейки через табуляцию.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ExcelStub
{
    public class Application
    {
        /// <summary>
        /// Always reports "16.0" in this stub, whereas Excel gives the version that is installed.
        /// </summary>
        public string Version { get { return "16.0"; } }
        /// <summary>
        /// Visible, DisplayAlerts and Caption are only stored in this stub, whereas Excel shows or
        /// hides its window and alert dialogs.
        /// </summary>
        public bool DisplayAlerts { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; private set; }
        public Worksheet ActiveSheet { get; internal set; }

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public void Save(string Filename)
        {
            var lines = new List<string>();
            foreach (var row in ActiveSheet.Rows)
            {
                while (lines.Count < row.Key - 1)
                    lines.Add("");
                var cols = new string[row.Value.Keys.Max()];
                foreach (var cell in row.Value)
                    cols[cell.Key - 1] = Convert.ToString(cell.Value);
                lines.Add(string.Join("\t", cols));
            }
            File.WriteAllLines(Filename, lines);
        }

        public void Quit()
        {
            // Only drops the active sheet in this stub, whereas Excel closes the application.
            ActiveSheet = null;
        }
    }

    public class Workbooks
    {
        private readonly Application app;

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        public Worksheet Add()
        {
            return app.ActiveSheet = new Worksheet();
        }
    }

    public class Worksheet
    {
        internal readonly SortedDictionary<int, SortedDictionary<int, object>> Rows = new SortedDictionary<int, SortedDictionary<int, object>>();

        public string Name { get; set; }
        public Range Cells { get { return new Range(this, 1, 1, int.MaxValue, int.MaxValue); } }
        public Range Columns { get { return Cells; } }
        public Range Range { get { return Cells; } }
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int row1, col1, row2, col2;

        internal Range(Worksheet sheet, int row1, int col1, int row2, int col2)
        {
            this.sheet = sheet;
            this.row1 = row1;
            this.col1 = col1;
            this.row2 = row2;
            this.col2 = col2;
            Font = new Font();
        }

        // Ячейка относительно начала диапазона (Cells[строка, столбец], с 1)
        public Range this[int row, int column]
        {
            get { return new Range(sheet, row1 + row - 1, col1 + column - 1, row1 + row - 1, col1 + column - 1); }
        }

        // Диапазон от одной ячейки до другой (Range[Cells[..], Cells[..]])
        public Range this[Range cell1, Range cell2]
        {
            get { return new Range(sheet, cell1.row1, cell1.col1, cell2.row2, cell2.col2); }
        }

        /// <summary>
        /// Font and ColumnWidth are kept but never reach the text that Save writes, whereas Excel
        /// applies them to the cells.
        /// </summary>
        public Font Font { get; private set; }
        public double ColumnWidth { get; set; }

        // Массив раскладывается по ячейкам диапазона по строкам, одно значение идёт в каждую ячейку
        public object Value
        {
            get { return Get(row1, col1); }
            set
            {
                var arr = value as Array;
                int i = 0;
                for (int r = row1; r <= row2; r++)
                    for (int c = col1; c <= col2; c++, i++)
                        Set(r, c, arr == null ? value : i < arr.Length ? arr.GetValue(i) : null);
            }
        }

        public object Value2
        {
            get { return Value; }
            set { Value = value; }
        }

        private object Get(int r, int c)
        {
            SortedDictionary<int, object> row;
            object v;
            return sheet.Rows.TryGetValue(r, out row) && row.TryGetValue(c, out v) ? v : null;
        }

        private void Set(int r, int c, object v)
        {
            SortedDictionary<int, object> row;
            if (!sheet.Rows.TryGetValue(r, out row))
                sheet.Rows[r] = row = new SortedDictionary<int, object>();
            row[c] = v;
        }
    }

    public class Font
    {
        public double Size { get; set; }
        public bool Italic { get; set; }
        public bool Bold { get; set; }
    }
}
