/*
 * Handles group actions on the working-variables grid for slave device 0. A grid row index is used
 * directly as an index into that device's variable list, so rows must stay in list order. Group
 * members are mapped back to rows by matching segment and memory address. One action clears the
 * auto-read checkbox on every row of the selected row's group. The other writes the group's
 * holding-register values to the device in a single block and colors the cells by the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Both header arrays have nine entries matched by position; the second leaves null where
        /// it sets no header text.
        /// </summary>
        private static string[] SPi_EX_HeaderText = { "Дата", "Vприв., м³", "Vраб., м³", "Тср, °С", "Pср, МПа", "Код НС", "Длит. НС", "Час начала записи", "Длит. записи" };
        private static string[] TFG_S_HeaderText = { "Час", "Qприв., м³", null, "Тср, °С", "Pср, МПа", "Код НС", "Длит. НС", null, null };

        /// <summary>
        /// Only the first selected cell's row is used, and a row that belongs to no group leaves
        /// the grid unchanged.
        /// </summary>
        void unselectGrpMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridViewWorkVariables.SelectedCells.Count > 0)
            {
                int rowDownSelect = dataGridViewWorkVariables.SelectedCells[0].RowIndex;

                if (rowDownSelect >= 0)
                {
                    ModBusSlaveDevice slaveDevice = mdev.GetSlaveDeviceReferenceByNum(0);
                    IList<ModBusVariable> varsList = slaveDevice.GetVariablesIList();
                    ModBusVariable varr = varsList[rowDownSelect];
                    ModbusVariablesGroup varsGroup = mdev.GetSlaveDeviceReferenceByNum(0).GetGroupByVariableRef(varr);

                    if (varsGroup != null)
                    {
                        List<Int32> indexes = new List<int>();
                        // A group variable that matches several rows by segment and address adds
                        // each of those row indexes.
                        foreach (ModBusVariable grVar in varsGroup.Variables)
                        {
                            for (int i = 0; i < varsList.Count; i++)
                            {
                                if (grVar.Segment == varsList[i].Segment && grVar.MemAddress == varsList[i].MemAddress)
                                {
                                    indexes.Add(i);
                                }
                            }
                        }

                        Int32 currentColumnIndex = dataGridViewWorkVariables.Columns["ColumnAutoRead"].Index;
                        for (Int32 i = 0; i < indexes.Count; i++)
                        {
                            DataGridViewCheckBoxCell cell = dataGridViewWorkVariables[currentColumnIndex, indexes[i]] as DataGridViewCheckBoxCell;
                            cell.Value = "0";

                            // For a selected cell, the editing value is also set so that the check
                            // mark shown follows the new value.
                            if (cell.Selected)
                            {
                                cell.EditingCellFormattedValue = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for a negative row, a disconnected device, or when group mode is unchecked.
        /// DoWork is set before the group-mode check.
        /// </summary>
        private void WriteGroup(DataGridView srcObject, Int32 rowNumber)
        {
            if (rowNumber < 0 || (!mdev.IsConnected))
            {
                return;
            }

            mdev.DoWork = true;

            if (checkBoxUseGroups.Checked)
            {
                ModBusSlaveDevice sDevice = mdev.GetSlaveDeviceReferenceByNum(0);
                ModBusVariable varr = sDevice.GetVariableReference(rowNumber);
                ModbusVariablesGroup varsGroup = sDevice.GetGroupByVariableRef(varr);

                if (varsGroup != null)
                {
                    IList<ModBusVariable> varsList = sDevice.GetVariablesIList();
                    List<Int32> indexes = new List<int>();
                    foreach (ModBusVariable grVar in varsGroup.Variables)
                    {
                        for (int i = 0; i < varsList.Count; i++)
                        {
                            // Only holding-register members are collected, so input-register
                            // members of the group get no row index here.
                            if (grVar.Segment == ModBusMemSegment.HoldingRegisters && grVar.Segment == varsList[i].Segment && grVar.MemAddress == varsList[i].MemAddress)
                            {
                                indexes.Add(i);
                            }
                        }
                    }

                    if (indexes.Count == 0)
                    {
                        MessageBox.Show("Все переменные только для чтения");
                        return;
                    }

                    Int32 writeableCounter = 0;
                    Int32 emptyCounter = 0;
                    // The write goes ahead only when every collected holding-register cell has a
                    // value; a single null cell aborts it with a message.
                    for (Int32 i = 0; i < indexes.Count; i++)
                    {
                        if (srcObject[ColumnVarValue.Index, indexes[i]].Value != null)
                        {
                            writeableCounter++;
                        }
                        else
                        {
                            emptyCounter++;
                        }
                    }
                    if (emptyCounter == 0)
                    {
                        if (writeableCounter > 0)
                        {
                            for (Int32 i = 0; i < indexes.Count; i++)
                            {
                                // Cells turn gray while the write is pending and take the cell's
                                // edited text, including any uncommitted edit.
                                srcObject[ColumnVarValue.Index, indexes[i]].Style.BackColor = Color.LightGray;
                                varsList[indexes[i]].StringValue = srcObject[ColumnVarValue.Index, indexes[i]].EditedFormattedValue.ToString();
                            }
                        }
                        else
                        {
                            MessageBox.Show("В группе нет данных для записи");
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("В группе данных имеются пустые ячейки");
                        return;
                    }

                    // Invalidate followed by Update repaints at once, so the gray shows before the
                    // blocking write call.
                    srcObject.Invalidate();
                    srcObject.Update();
                    // These buffers hold up to 125 registers (250 bytes); a variable offset beyond
                    // that throws.
                    UInt16[] data = new UInt16[125];
                    Byte[] pduData = new Byte[250];
                    // Item1 is used as the block's start register and Item2 as its register count.
                    // For example, with Item1 = 4, a variable at address 8 is written at byte
                    // offset 2 × (8 − 4) = 8.
                    Tuple<UInt16, UInt16> info = varsGroup.GetHRegistersInfo();

                    if (info.Item2 > 0)
                    {
                        List<ModBusVariable> vars = varsGroup.Variables;
                        foreach (ModBusVariable tmpVar in vars)
                        {
                                tmpVar.WriteValueToPDUData(pduData, 2 * (tmpVar.MemAddress - info.Item1));
                        }

                        for (Int32 i = 0; i < info.Item2; i++)
                        {
                            // Bytes are packed high byte first, so bytes 0x12 and 0x34 become
                            // register 0x1234.
                            data[i] = (UInt16)((pduData[2 * i] << 8) | pduData[2 * i + 1]);
                        }


                        ModBusError er = new ModBusError();
                        if (mdev.WriteRegVariables(0, info.Item1, info.Item2, data, out er))
                        {
                            for (Int32 i = 0; i < indexes.Count; i++)
                            {
                                srcObject[ColumnVarValue.Index, indexes[i]].Style.BackColor = Color.LimeGreen;
                            }
                        }
                        else
                        {
                            // If the failed write reports None, the group records
                            // CannotConnectToSlaveDevice instead.
                            varsGroup.LastError = er != ModBusError.None ? er : ModBusError.CannotConnectToSlaveDevice;
                            for (Int32 i = 0; i < indexes.Count; i++)
                            {
                                srcObject[ColumnVarValue.Index, indexes[i]].Style.BackColor = Color.Magenta;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the grid through the context menu's SourceControl, so this item works for
        /// whichever grid opened the menu.
        /// </summary>
        private void WriteGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            ContextMenuStrip menu = menuItem.Owner as ContextMenuStrip;
            DataGridView grid = menu.SourceControl as DataGridView;

            if (mdev != null && grid != null)
            {
                if (grid.SelectedCells.Count > 0)
                {
                    int rowDownSelect = grid.SelectedCells[0].RowIndex;
                    WriteGroup(grid, rowDownSelect);
                }
            }
        }
    }
}
