/*
 * Holds ListView and DataGridView helpers and a small text protocol for passing messages to
 * another window through WM_COPYDATA. Clipboard export writes each selected row as one line, with
 * a '|' before every value and CRLF at the end. A message is either the activate prefix alone or
 * the open prefix followed by file paths joined with ';'. SendMessage packs the text into a
 * COPYDATASTRUCT, ReceiveMessage unpacks it on the receiving side, and the Is… and
 * RetrieveFilesFromMessage methods parse it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using RallaRia.EIC.Tools.Util;

namespace RallaRia.EIC.Tools.UI
{
    public static class UICommon
    {
        private const string _separator = "|";
        private const string _eol = "\r\n";
        private const string _activateMsg = "activate:";
        private const string _openMsg = "open:";
        private const string _fileSeparator = ";";

        public static void RemoveSelected(ListView list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            list.BeginUpdate();
            ListView.SelectedIndexCollection selection = list.SelectedIndices;
            // SelectedIndices is live, so removing the first selected item shrinks it; the loop
            // ends when nothing is left selected.
            while (selection.Count > 0)
            {
                list.Items.RemoveAt(selection[0]);
            }
            list.EndUpdate();
        }

        public static void AutoSizeColumns(ListView list)
        {
            // A column width of -1 tells ListView to size each column to its content; -2, used
            // below, sizes it to fit the header text as well.
            AutoSizeColumns(list, -1);
        }

        public static void AutoSizeColumnsUseHeader(ListView list)
        {
            AutoSizeColumns(list, -2);
        }

        public static void Assign(ListView toList, ListView fromList)
        {
            if (toList == null)
            {
                throw new ArgumentNullException("toList");
            }

            if (fromList == null)
            {
                throw new ArgumentNullException("fromList");
            }

            toList.BeginUpdate();
            fromList.BeginUpdate();
            // The selected items are copied out first, because removing them from fromList changes
            // SelectedItems while it is being enumerated.
            var items = new List<ListViewItem>();

            foreach (ListViewItem item in fromList.SelectedItems)
            {
                items.Add(item);
            }

            foreach (ListViewItem item in items)
            {
                // An item has to leave its current ListView before another ListView can take it.
                fromList.Items.Remove(item);
                toList.Items.Add(item);
            }

            AutoSizeColumnsUseHeader(fromList);
            AutoSizeColumnsUseHeader(toList);

            fromList.EndUpdate();
            toList.EndUpdate();
        }

        public static void CopySelectedToClipboard(ListView list)
        {
            var builder = new StringBuilder();
            foreach (int index in list.SelectedIndices)
            {
                ListViewItem item = list.Items[index];
                StringBuilder line = new StringBuilder();
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    // The separator goes before each value, so a row with sub-items a and b
                    // becomes |a|b followed by CRLF.
                    line = line.Append(_separator);
                    line = line.Append(subItem.Text);
                }

                line = line.Append(_eol);
                builder = builder.Append(line);
            }

            Clipboard.Clear();
            Clipboard.SetDataObject(builder.ToString(), false);
        }

        private static void AutoSizeColumns(ListView list, int autoSizeIndex)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            list.BeginUpdate();
            foreach (ColumnHeader header in list.Columns)
            {
                header.Width = autoSizeIndex;
            }
            list.EndUpdate();
        }

        public static void CopySelectedToClipboard(DataGridView grid)
        {
            var builder = new StringBuilder();
            var selected = new List<int>();
            foreach (DataGridViewRow row in grid.SelectedRows)
            {
                selected.Add(row.Index);
            }

            // SelectedRows need not be in row order, so the indexes are sorted first and rows come
            // out top to bottom. Insertion sort handles fewer than 2000 rows and shell sort
            // handles more.
            if (selected.Count < 2000)
            {
                Algorithm.InsertSort(selected);
            }
            else
            {
                Algorithm.ShellSort(selected);
            }

            foreach (int index in selected)
            {
                DataGridViewRow row = grid.Rows[index];
                StringBuilder line = new StringBuilder();
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // Only cells currently shown are copied, and Convert.ToString turns a null
                    // value into an empty string.
                    if (cell.Displayed)
                    {
                        line = line.Append(_separator);
                        line = line.Append(Convert.ToString(cell.Value));
                    }
                }

                line = line.Append(_eol);
                builder = builder.Append(line);
            }

            Clipboard.Clear();
            Clipboard.SetDataObject(builder.ToString(), false);
        }

        public static T GetAssemblyAttribute<T>(System.Reflection.Assembly assembly)
        {
            // Inherited attributes are ignored. The first match is returned, or default(T) when
            // there is none.
            object[] atts = assembly.GetCustomAttributes(typeof(T), false);
            if (atts.Length > 0)
            {
                return (T) atts[0];
            }
            return default(T);
        }

        #region Message Methods

        /// <summary>
        /// Sequential layout keeps the fields in the order the native COPYDATASTRUCT expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        public static void SendMessage(IntPtr handle, string data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // The data we are sending back to ourselves.
            var objCopyDataStruct = new COPYDATASTRUCT();
            IntPtr copyData = IntPtr.Zero;
            try
            {
                objCopyDataStruct.dwData = IntPtr.Zero;
                // The extra 1 counts the terminator, and each UTF-16 character takes two bytes.
                objCopyDataStruct.cbData = (data.Length + 1) * 2;
                // The string and the struct are both placed in unmanaged memory so they can be
                // handed to the window by pointer. Both are freed in the finally block once the
                // send call returns.
                objCopyDataStruct.lpData = Marshal.StringToHGlobalUni(
                    data);
                copyData = Marshal.AllocHGlobal(
                    Marshal.SizeOf(typeof (COPYDATASTRUCT)));
                Marshal.StructureToPtr(objCopyDataStruct, copyData, false);

                // Send our message to ourselves
                Win32APIs.SendMessage(handle,
                                      Win32APIs.WM_COPYDATA, IntPtr.Zero,
                                      copyData);
            }
            finally
            {
                // A buffer is freed only if it was allocated; a failure before its allocation
                // leaves the pointer at zero.
                if (copyData != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(copyData);
                }

                if (objCopyDataStruct.lpData != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(objCopyDataStruct.lpData);
                }
            }
        }

        public static void SendActivateMessage(IntPtr handle)
        {
            SendMessage(handle, _activateMsg);
        }

        public static void SendOpenFilesMessage(IntPtr handle,
            List<string> files)
        {
            SendOpenFilesMessage(handle, files.ToArray());
        }

        public static void SendOpenFilesMessage(IntPtr handle,
            string[] files)
        {
            if (files == null)
            {
                throw new ArgumentNullException("files");
            }

            // Each path is followed by ';' and the last ';' is then removed, so {a.txt, b.txt}
            // becomes open:a.txt;b.txt.
            String commands = _openMsg;
            foreach (String file in files)
            {
                commands += file;
                commands += _fileSeparator;
            }
            // Remove last delimiter
            commands = commands.Remove(commands.Length - 1, 1);

            SendMessage(handle, commands);
        }

        public static string ReceiveMessage(Message m)
        {
            // The LParam of a WM_COPYDATA message points to the sender's COPYDATASTRUCT, and only
            // lpData is read from it.
            var rcvData = (COPYDATASTRUCT) Marshal.PtrToStructure(
                m.LParam, typeof (COPYDATASTRUCT));
            // Reads UTF-16 text up to the first null terminator.
            return Marshal.PtrToStringUni(rcvData.lpData);
        }

        public static bool IsActivateMessage(string message)
        {
            // Null returns false, and any text after the prefix is ignored.
            return message != null && message.StartsWith(_activateMsg);
        }

        public static bool IsOpenFilesMessage(string message)
        {
            return message != null && message.StartsWith(_openMsg);
        }

        public static string[] RetrieveFilesFromMessage(string message)
        {
            var files = new List<string>();

            if (IsOpenFilesMessage(message))
            {
                // Empty entries are dropped, so "open:a;;b" yields a and b. A message without the
                // open prefix yields an empty array.
                string filesOnly = message.Substring(_openMsg.Length);
                files.AddRange(
                    filesOnly.Split(new[] {_fileSeparator}, StringSplitOptions.RemoveEmptyEntries));
            }

            return files.ToArray();
        }

        #endregion
    }
}
