/*
 * Builds a single-sheet .xls workbook in memory with NPOI and writes it out, either replacing a
 * file or appending its rows to the first sheet of an existing workbook. The workbook, its sheet
 * and the default cell style are static, so all instances share them: each constructor call starts
 * a fresh workbook for everyone, and it must run before any setter is used. SetValue and SetValue2
 * create rows and cells on demand and store every value as text, while the row, alignment and font
 * setters only act on rows and cells that already exist. DataGridViewExportExcel builds its own
 * separate workbook from a grid, and CheckFiles tells whether a file can be opened for writing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using NPOI.SS.Util;
using NPOI.SS.UserModel;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;

namespace ExcelHelper
{
    public class ExcelHelp
    {
        /// <summary>
        /// Shared by all instances. The constructor replaces it, and AppendExportToExcel swaps in
        /// the workbook it reads, so every later call acts on that one.
        /// </summary>
        static public HSSFWorkbook obook;
        static public ISheet osheet;
        // The plain style that SetValue2 gives the cells it creates, one per workbook.
        static HSSFCellStyle ostyle;

        /// <summary>
        /// Win32 OpenFile flags passed to _lopen: open for reading and writing without denying
        /// other processes any access.
        /// </summary>
        public const int OF_READWRITE = 2;
        public const int OF_SHARE_DENY_NONE = 64;
        /// <summary>
        /// This is the value _lopen returns when the open fails; CheckFiles compares against it.
        /// </summary>
        public readonly IntPtr HFILE_ERROR = new IntPtr(-1);

        // HFILE is a 32-bit int: returned as IntPtr, -1 would not be sign-extended in a 64-bit process.
        [DllImport("kernel32.dll")]
        public static extern int _lopen(string lpPathName, int iReadWrite);

        /// <summary>
        /// Releases the handle that _lopen returned in CheckFiles.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Replaces the shared workbook, sheet and style, so rows that an earlier instance built
        /// but had not saved are dropped for every instance.
        /// </summary>
        public ExcelHelp()
        {
            obook = new HSSFWorkbook();
            osheet = obook.CreateSheet("sheet1");
            ostyle = (HSSFCellStyle)obook.CreateCellStyle();
        }

        //行 列 合并
        public void Merge(int r1,int c1,int r2,int c2)
        {
            // CellRangeAddress takes (firstRow, lastRow, firstCol, lastCol).
            osheet.AddMergedRegion(new CellRangeAddress(r1,r2,c1,c2));
        }

        //写入/读取EXCEL时，数据的格式大都是不统一的。用GetCell获得单元格后，对于日期与数值型数据要用cell.DateCellValue与 cell.NumericCellValue，但是如果源excel中的日期或数值的格式不是定义过的，直接采用这两个属性有可能会报出异常。 
        public void SetValue2(int r, int c, object o)
        {
            if (o == null)
                return;
            else
            {
                // Row r lies within the sheet's row range, so it is reused, or created at 14
                // points if that slot is empty.
                if (r <= osheet.LastRowNum)
                {
                    HSSFRow rows = (HSSFRow)osheet.GetRow(r);
                    if (rows == null)
                    {
                        rows = (HSSFRow)osheet.CreateRow(r);
                        rows.HeightInPoints = 14;
                    }
                    // LastCellNum is one past the last cell index, so a column below it is treated
                    // as an existing cell. That cell's value is overwritten as text and its style
                    // is left unchanged.
                    if (c < rows.LastCellNum)
                    {
                        rows.GetCell(c).SetCellValue(o.ToString());
                    }
                    else
                    {
                        // An empty row reports -1, so the loop creates cells 0 through c. Example:
                        // c = 2 creates cells 0, 1 and 2, all with the plain style.
                        if (rows.LastCellNum == -1)
                        {
                            for (int i = rows.LastCellNum; i < c; i++)
                            {
                                rows.CreateCell(i + 1);
                                rows.GetCell(i + 1).CellStyle = ostyle;
                            }
                        }
                        else
                        {
                            // Otherwise the row is extended from its first free column up to c.
                            // Example: cells 0 to 2 exist (LastCellNum 3) and c = 5, so cells 3, 4
                            // and 5 are created.
                            for (int i = rows.LastCellNum; i <= c; i++)
                            {
                                rows.CreateCell(i);
                                rows.GetCell(i).CellStyle = ostyle;
                            }
                        }
                        rows.GetCell(c).SetCellValue(o.ToString());
                    }
                }
                else
                {
                    HSSFRow rows;
                    // Row r is past the last row, so every row in between is also created at 14
                    // points. Example: LastRowNum 2 and r = 4 creates rows 3 and 4.
                    for (int i = osheet.LastRowNum; i < r; i++)
                    {
                        osheet.CreateRow(i + 1).HeightInPoints = 14;
                    }
                    rows = (HSSFRow)osheet.GetRow(r);
                    // The new row has no cells (LastCellNum is -1), so cells 0 through c are
                    // created before the value is written.
                    for (int i = rows.LastCellNum; i < c; i++)
                    {
                        rows.CreateCell(i + 1);
                        rows.GetCell(i + 1).CellStyle = ostyle;
                    }
                    rows.GetCell(c).SetCellValue(o.ToString());
                }
            }
        }

        /// <summary>
        /// Works like SetValue2 but gives newly created cells the caller's style. Cells that
        /// already exist keep their own style, and the value is still stored as text.
        /// </summary>
        public void SetValue(int r, int c, Object o, ICellStyle style)
        {

            if (o == null)
                return;

            else
            {
                if (r <= osheet.LastRowNum)
                {
                    HSSFRow rows = (HSSFRow)osheet.GetRow(r);

                    //如果文件里没有这一行
                    if (rows == null)
                    {
                        rows = (HSSFRow)osheet.CreateRow(r);
                        rows.HeightInPoints = 14;
                    }

                    if (c < rows.LastCellNum)
                    {
                        rows.GetCell(c).SetCellValue(o.ToString());

                    }
                    else
                    {

                        if (rows.LastCellNum == -1)
                        {
                            for (int i = rows.LastCellNum; i < c; i++)
                            {
                                rows.CreateCell(i + 1);
                                rows.GetCell(i + 1).CellStyle = style;

                            }
                        }
                        else
                        {
                            for (int i = rows.LastCellNum; i <= c; i++)
                            {
                                rows.CreateCell(i);
                                rows.GetCell(i).CellStyle = style;
                            }
                        }
                        rows.GetCell(c).SetCellValue(o.ToString());

                    }
                }
                else
                {

                    // The rows in between are created so that GetRow(r) below finds row r.
                    for (int i = osheet.LastRowNum; i < r; i++)
                    {
                        osheet.CreateRow(i + 1).HeightInPoints = 14;
                    }
                    HSSFRow rows = (HSSFRow)osheet.GetRow(r);
                    for (int i = rows.LastCellNum; i < c; i++)
                    {
                        rows.CreateCell(i + 1);
                        rows.GetCell(i + 1).CellStyle = style;
                    }
                    rows.GetCell(c).SetCellValue(o.ToString());


                }
                style = null;
            }
        }

        //设置行高
        public void SetRowHeight(int r, int height)
        {
            // A row beyond the last row, or one never created, is left alone; unlike SetValue,
            // this method never creates a row.
            if (r <= osheet.LastRowNum)
            {
                HSSFRow rows = (HSSFRow)osheet.GetRow(r);

                //如果文件里没有这一行
                if (rows != null)
                {
                    rows.HeightInPoints = height;
                }
            }
        }

        //列宽
        public void SetCollumWdith(int c, int width)
        {
            // NPOI measures column width in 1/256 of a character, so width here is given in
            // characters: 20 becomes 5120.
            osheet.SetColumnWidth(c, 256 * width);
        }

       //标题的对齐方式 char:C L R 
        public void SetCellAlignment(int r, int c, char align)
        {
            // The cell gets a copy of its style, so cells that share the style keep their
            // alignment. Any char other than C, L or R leaves the alignment as it was.
            if (r <= osheet.LastRowNum)
            {
                HSSFRow rows = (HSSFRow)osheet.GetRow(r);
                //如果r行存在进行操作

                if (rows != null && c < rows.LastCellNum)
                {
                    HSSFCell cel = (HSSFCell)rows.GetCell(c);
                    // Each call adds one more style to the workbook, even when the same alignment
                    // is set again.
                    HSSFCellStyle cellStyle = (HSSFCellStyle)obook.CreateCellStyle();
                    cellStyle.CloneStyleFrom(cel.CellStyle);

                    //添加居中对齐格式
                    if (align == 'C')
                    {
                        cellStyle.Alignment = HorizontalAlignment.Center;
                    }

                    //添加左对齐格式
                    if (align == 'L')
                    {
                        cellStyle.Alignment = HorizontalAlignment.Left;
                    }

                    //添加右对齐格式
                    if (align == 'R')
                    {
                        cellStyle.Alignment = HorizontalAlignment.Right;

                    }

                    cel.CellStyle = cellStyle;
                }

            }

        }

        //字体 size为空时候默认为12号字体 f:I B C/color:B G R Y O P W
        public void SetCellFont(int r, int c, int size, char f, char color)
        {
            // Only 'B' and 'I' affect the face. Colors outside R, B, G, Y, P, O and W keep the
            // font's default color. A size of 0 or less leaves the height unset. Each call adds a
            // font to the workbook and gives the cell a copy of its style, as SetCellAlignment does.
            if (r <= osheet.LastRowNum)
            {
                HSSFRow rows = (HSSFRow)osheet.GetRow(r);
                //如果r行存在进行操作

                if (rows != null && c < rows.LastCellNum)
                {
                    HSSFCell cel = (HSSFCell)rows.GetCell(c);
                    HSSFCellStyle cellStyle = (HSSFCellStyle)obook.CreateCellStyle();
                    cellStyle.CloneStyleFrom(cel.CellStyle);
                    // Each call adds a new font to the workbook, even when the settings match an
                    // earlier call.
                    HSSFFont userFont = (HSSFFont)obook.CreateFont();

                    //字体大小
                    if (size > 0)
                    {
                        // Convert.ToInt16 throws OverflowException for sizes above 32767.
                        userFont.FontHeightInPoints = System.Convert.ToInt16(size);
                    }

                    //字体： 斜体 加粗
                    switch (f)
                    {
                        case 'B':
                            userFont.IsBold = true;
                            break;
                        case 'I':
                            userFont.IsItalic = true;
                            break;
                    }

                    //颜色
                    switch (color)
                    {
                        case 'R':
                            userFont.Color = HSSFColor.Red.Index;
                            break;
                        case 'B':
                            userFont.Color = HSSFColor.Blue.Index;
                            break;
                        case 'G':
                            userFont.Color = HSSFColor.Green.Index;
                            break;
                        case 'Y':
                            userFont.Color = HSSFColor.Yellow.Index;
                            break;
                        case 'P':
                            userFont.Color = HSSFColor.Pink.Index;
                            break;
                        case 'O':
                            userFont.Color = HSSFColor.Orange.Index;
                            break;
                        case 'W':
                            userFont.Color = HSSFColor.White.Index;
                            break;
                    }

                    // The new font replaces the cloned one and does not inherit it. Example: a
                    // cell first set to bold and then only recolored ends up red but not bold.
                    cellStyle.SetFont(userFont);
                    cel.CellStyle = cellStyle;

                }
            }
        }

        //导出到Excel
        public bool ExportToExcel(string path)
        {
            // Errors are shown in a message box and reported as false. No exception reaches the
            // caller. An existing file is truncated before the workbook is written.
            try
            {
                using (FileStream fsm = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
                {
                    // Writes the shared workbook, which is the merged one after a successful
                    // AppendExportToExcel.
                    obook.Write(fsm);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Excel导出失败!\r\n" + ex.Message, "错误提示");
                return false;
            }
        }

        /// <summary>
        /// An existing workbook file is read, the rows built here are added after the last row of
        /// its first sheet as text, and the file is written again as one workbook.
        /// </summary>
        public bool AppendExportToExcel(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    HSSFWorkbook oldBook;
                    // The read stream is closed before the same path is reopened with
                    // FileMode.Create below.
                    using (FileStream fs = File.OpenRead(path)) oldBook = new HSSFWorkbook(fs);
                    ISheet oldSheet = oldBook.GetSheetAt(0);
                    for (int i = 0; i <= osheet.LastRowNum; i++)
                    {
                        // A row is added even when built row i is missing, so gaps stay as empty
                        // rows. Example: old last row 9 with built rows 0 to 2 places them at rows
                        // 10, 11 and 12.
                        IRow newRow = oldSheet.CreateRow(oldSheet.LastRowNum + 1);
                        if (osheet.GetRow(i) == null) continue;
                        foreach (ICell cell in osheet.GetRow(i))
                        {
                            // Only cell text is copied, at the same column index; styles, row
                            // heights and merged regions are not carried over.
                            newRow.CreateCell(cell.ColumnIndex).SetCellValue(cell.ToString());
                        }
                    }
                    // From here on, the shared workbook and sheet are the merged ones for every
                    // instance.
                    obook = oldBook;
                    osheet = oldSheet;
                }
                // When no file exists yet, the workbook built so far is written as a new file.
                using (FileStream fsm = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    obook.Write(fsm);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Excel导出失败!\r\n" + ex.Message, "错误提示");
                return false;
            }
        }

        /// <summary>
        /// 检查文档是否被占用
        /// </summary>
        /// <param name="FileNames"></param>
        /// <returns></returns>
        public bool CheckFiles(string FileNames)
        {
            // A missing file counts as free, so the caller may go on and create it.
            if (!File.Exists(FileNames)) return true;    //文件不存在
            else
            {
                // Any failed open returns false, whether another process holds the file
                // exclusively, access is denied or the file is read-only.
                IntPtr vHandle = new IntPtr(_lopen(FileNames, OF_READWRITE | OF_SHARE_DENY_NONE));
                if (vHandle == HFILE_ERROR)
                {
                   
                    return false; //文件被占用
                }
                // The handle is released immediately, so the check does not keep the file open.
                CloseHandle(vHandle);
                return true;            //文件没被占用
            }
        }

        /// <summary>
        /// Builds a separate workbook from the grid and leaves the shared one untouched. Row 0
        /// holds the header texts, and grid row k goes to sheet row k + 1. Every cell gets one
        /// left-aligned style with the given font. fileName is only the name the dialog suggests;
        /// the file is written to the path the user picks.
        /// </summary>
        public void DataGridViewExportExcel(string fileName, DataGridView dgv, string fontname, short fontsize)
        {
            // An empty grid produces only a warning, and no dialog or file follows.
            if (dgv.RowCount == 0)
            {
                MessageBox.Show("没有数据可以导出，请确认！", "导出提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                HSSFWorkbook book = new HSSFWorkbook();
                HSSFSheet sheet = (HSSFSheet)book.CreateSheet("Weight");
                HSSFCellStyle style = (HSSFCellStyle)book.CreateCellStyle();
                HSSFFont font = (HSSFFont)book.CreateFont();        //创建一个字体样式对象
                font.FontName = fontname;    //和excel里面的字体对应
                font.FontHeightInPoints = fontsize;          // 字体大小
                style.SetFont(font);                 //将字体样式赋给样式对象
                style.Alignment = HorizontalAlignment.Left;


                HSSFRow row = (HSSFRow)sheet.CreateRow(0);
                for (int j = 0; j < dgv.Columns.Count; j++)
                {
                    row.CreateCell(j).SetCellValue(dgv.Columns[j].HeaderText);
                    row.GetCell(j).CellStyle = style;
                }
                for (int k = 0; k < dgv.Rows.Count; k++)
                {
                    row = (HSSFRow)sheet.CreateRow(k + 1);
                    for (int j = 0; j < dgv.Columns.Count; j++)
                    {
                        // An empty cell (also of the new-row line) holds null and is written as DBNull.
                        object _cellV = dgv.Rows[k].Cells[j].Value ?? DBNull.Value;
                        // Values are sorted by their full type name and written from their text.
                        // DateTime and unlisted types stay as text, with DateTime in the current
                        // culture's format, while Boolean, integer and decimal types become Excel
                        // booleans and numbers.
                        string _type = _cellV.GetType().ToString();
                        string _value = _cellV.ToString();
                        switch (_type)
                        {
                            case "System.String":
                                row.CreateCell(j).SetCellValue(_value);
                                break;
                            case "System.DateTime":
                                row.CreateCell(j).SetCellValue(_value);
                                break;
                            case "System.Boolean":
                                bool _booV = false;
                                // A failed parse leaves false, 0 or 0.0 in the cell and does not
                                // throw.
                                bool.TryParse(_value, out _booV);
                                row.CreateCell(j).SetCellValue(_booV);
                                break;
                            case "System.Int16":
                            case "System.Int32":
                            // Int64 and Byte values are parsed into long, so no Int64 is lost.
                            case "System.Int64":
                            case "System.Byte":
                                long _intV = 0;
                                long.TryParse(_value, out _intV);
                                row.CreateCell(j).SetCellValue(_intV);
                                break;
                            case "System.Decimal":
                            case "System.Double":
                                double _doubV = 0;
                                double.TryParse(_value, out _doubV);
                                row.CreateCell(j).SetCellValue(_doubV);
                                break;
                            case "System.DBNull":
                                row.CreateCell(j).SetCellValue("");
                                break;
                            default:
                                row.CreateCell(j).SetCellValue(_value);
                                break;
                        }
                        // The column width set next grows to the longest value's length plus 10
                        // characters, capped at 255, and header text isn't counted. Example: a
                        // 13-character column meeting a 20-character value becomes min(max(13,
                        // 30), 255) = 30 characters, or 7680 units.
                        row.GetCell(j).CellStyle = style;

                        //根据内容设置此列的宽度：取此列最宽的内容，至多 255 个字符
                        sheet.SetColumnWidth(j, Math.Min(Math.Max(sheet.GetColumnWidth(j) / 256, _value.Length + 10), 255) * 256);
                    }
                }

                string filePath = "";
                SaveFileDialog savefile = new SaveFileDialog();
                savefile.DefaultExt = "xls";
                savefile.Filter = "Excel文件|*.xls";
                savefile.FileName = fileName;

                if (savefile.ShowDialog() == DialogResult.OK)
                {
                    filePath = savefile.FileName;
                    // A file that is open elsewhere is not overwritten; the method returns after
                    // showing the message.
                    if (!CheckFiles(filePath))                                            //检查文件是否被占用
                    {
                        MessageBox.Show("文件被站用，请关闭文件 " + filePath);
                        book = null;
                        return;
                    }
                    // FileMode.Create truncates an existing file before the workbook is written.
                    FileStream fs = new FileStream(filePath, System.IO.FileMode.Create); book.Write(fs);
                    fs.Close(); book = null;
                    MessageBox.Show(fileName + " 保存成功", "提示", MessageBoxButtons.OK);
                }
                else
                {
                    // Canceling the dialog writes nothing.
                    book = null;
                }
            }
        }
        /// <summary>
        /// Closes the shared workbook, so no instance can use it until a constructor makes a new
        /// one. ExcelHelp does not implement IDisposable, so a using block cannot call this method.
        /// </summary>
        public void Dispose()
        {
            obook.Close();
            // Forces a full garbage collection right away.
            GC.Collect();
        }
    }

}
