/*
 * Walks a chain of archive sections in holding registers and reads records out of the ring of the
 * section that was found. FindSection sets Header and the ring start, and every later call depends
 * on those values. ReadFrom runs a binary search over the ring for the first record whose key is
 * not below a given key, then ReadRecords reads from there in time order. ArcReadForm owns one
 * reader, runs a subclass's Read from its Shown event, and shows progress and cancels through the
 * reader's Progress delegate and Cancel flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CALRATOR.ModBusAPI;
using CALRATOR.ModBus.SPISC;

namespace SPISC.ArchData
{
    /// <summary>
    /// Чтение секций архива с адреса 0x3F00 (раскладка регистров - в начале FormReadSPiArchieves.cs):
    /// поиск секции по байту типа, поиск записи по ключу (дата и время), чтение записей кольца по порядку
    /// </summary>
    internal class ArcSectionReader
    {
        internal const ushort SectionsAddress = 0x3F00;
        private readonly ModBusMasterDevice mdev;
        private readonly int slaveNum;
        /// <summary>
        /// First register of the found section's ring. It is valid only after FindSection returns
        /// true.
        /// </summary>
        private ushort recordsAddress;
        internal ArcSPi_SectionHeader Header;
        internal string ErrorStr;
        internal ReadProgressDlg Progress;
        /// <summary>
        /// Set from the form's Cancel button or its closing. It is checked before each request, so
        /// reading stops at the next request rather than mid-request.
        /// </summary>
        internal volatile bool Cancel;

        internal ArcSectionReader(ModBusMasterDevice mdev, int slaveNum)
        {
            this.mdev = mdev;
            this.slaveNum = slaveNum;
        }

        /// <summary>
        /// Record size is given in bytes. A 30-byte record takes 15 registers.
        /// </summary>
        internal int RecordRegs { get { return Header.SingleRecordSize / 2; } }

        /// <summary>
        /// Число записей в кольце (от BeginRecordNumber до WritePointer)
        /// </summary>
        internal int Count
        {
            get
            {
                // The ring count wraps around the end. With 100 slots, first record 90 and write
                // pointer 10, (10+100-90)%100 gives 20 records. A first record equal to the write
                // pointer gives 0.
                return Header.NumberOfRecords == 0 ? 0 :
                    (Header.WritePointer + Header.NumberOfRecords - Header.BeginRecordNumber) % Header.NumberOfRecords;
            }
        }

        /// <summary>
        /// Splits each register high byte first. 0x1234 becomes 0x12, 0x34.
        /// </summary>
        internal static byte[] ToBytes(ushort[] regs)
        {
            byte[] bytes = new byte[regs.Length * 2];
            for (int i = 0; i < regs.Length; i++)
            {
                bytes[2 * i] = (byte)(regs[i] >> 8);
                bytes[2 * i + 1] = (byte)(regs[i] & 0xff);
            }
            return bytes;
        }

        /// <summary>
        /// Ключ записи SPi: дата и время SPi в последних 4 байтах записи (младший байт первым)
        /// </summary>
        internal static uint SPiKey(ushort[] rec)
        {
            byte[] b = ToBytes(rec);
            int n = b.Length;
            // The last four bytes are read little-endian. The final two bytes form the high word
            // (date) and the two before them form the low word (time), matching keys built as
            // date<<16 | time.
            return (uint)(b[n - 1] << 24 | b[n - 2] << 16 | b[n - 3] << 8 | b[n - 4]);
        }

        private bool Read(ushort addr, int quantity, ushort[] buf)
        {
            ModBusError err = ModBusError.None;
            if (Cancel)
                ErrorStr = "Чтение прервано";
            else if (mdev.ReadRegVariables(slaveNum, false, addr, (ushort)quantity, out err, buf))
                return true;
            else
                ErrorStr = err == ModBusError.None ? "Нет ответа от устройства" : "Ошибка чтения: " + err;
            // On a false return, ErrorStr says why. A failure with no error code is reported as no
            // response.
            return false;
        }

        /// <summary>
        /// Проходит цепочку секций до секции с байтом типа sectionType
        /// </summary>
        internal bool FindSection(byte sectionType)
        {
            ushort[] regs = new ushort[4];
            ushort addr = SectionsAddress;
            while (Read(addr, regs.Length, regs))
            {
                byte[] bytes = ToBytes(regs);
                Header.LoadFromBytes(bytes, 0);
                // A record size below 2 would make RecordRegs zero, and ReadRecords divides by
                // RecordRegs.
                if (Header.SectionType == SectionTypes.Other || Header.SingleRecordSize < 2)
                {
                    ErrorStr = "В устройстве нет архива";
                    return false;
                }
                // Set before the type test so that it already points at the ring when the section
                // matches.
                recordsAddress = (ushort)(addr + regs.Length);
                // The raw type byte is compared, not SectionType, which tells journal 0x32 apart
                // from journal 0x35.
                if (bytes[0] == sectionType)
                    return true;
                // The next header follows the ring. At 0x3F00 with 100 records of 15 registers,
                // the ring starts at 0x3F04 and the next header is at 0x3F04+1500. The loop ends
                // when a read fails.
                addr = (ushort)(recordsAddress + Header.NumberOfRecords * RecordRegs);
            }
            return false;
        }

        private ushort SlotAddress(int index)
        {
            // The index counts from the oldest record and wraps. With 100 slots, first record 90
            // and index 15, the slot is 5.
            return (ushort)(recordsAddress + (Header.BeginRecordNumber + index) % Header.NumberOfRecords * RecordRegs);
        }

        /// <summary>
        /// Читает count записей начиная с first (0 - самая старая) в regs
        /// </summary>
        internal bool ReadRecords(int first, int count, ushort[] regs)
        {
            int n = RecordRegs;
            for (int done = 0; done < count; )
            {
                int slot = (Header.BeginRecordNumber + first + done) % Header.NumberOfRecords;
                // Each request is capped at 120 registers, at the records still needed, and at the
                // physical end of the ring. With 15-register records that is 8 records. From slot
                // 95 of 100 only 5 are read, and the next chunk starts at slot 0.
                int part = Math.Min(Math.Min(120 / n, count - done), Header.NumberOfRecords - slot);
                ushort[] buf = new ushort[part * n];
                if (!Read(SlotAddress(first + done), buf.Length, buf))
                    return false;
                // Chunks are stored one after another, so regs ends up in time order, oldest
                // first.
                Array.Copy(buf, 0, regs, done * n, buf.Length);
                done += part;
                if (Progress != null)
                    Progress(this, done * 100 / count, string.Format("Считано записей: {0} из {1}", done, count));
            }
            return true;
        }

        /// <summary>
        /// Записи секции sectionType с ключом не меньше key (не больше count); null - ошибка (ErrorStr)
        /// </summary>
        internal ushort[] ReadFrom(byte sectionType, uint key, int count, Func<ushort[], uint> keyOf)
        {
            if (!FindSection(sectionType))
                return null;
            ushort[] rec = new ushort[RecordRegs];
            // Binary search for the first record whose key is not below key. It relies on keys
            // rising from the oldest record to the newest. A key of 0 skips the search and starts
            // at the oldest record.
            int lo = 0, hi = Count;
            while (lo < hi && key != 0)
            {
                int mid = (lo + hi) / 2;
                if (Progress != null)
                    Progress(this, 0, "Поиск записи");
                if (!Read(SlotAddress(mid), rec.Length, rec))
                    return null;
                if (keyOf(rec) < key)
                    lo = mid + 1;
                else
                    hi = mid;
            }
            // Math.Min keeps int.MaxValue requests inside the ring. If every key is smaller, lo
            // equals Count and the result is an empty array, not null.
            ushort[] regs = new ushort[Math.Min(count, Count - lo) * rec.Length];
            return ReadRecords(lo, regs.Length / rec.Length, regs) ? regs : null;
        }
    }

    /// <summary>
    /// Окно чтения архива: ход чтения и кнопка "Отмена"; закрывается с OK, когда записи считаны,
    /// иначе пишет, почему записей нет
    /// </summary>
    internal abstract class ArcReadForm : Form
    {
        protected readonly ArcSectionReader Reader;
        internal readonly Label labelState = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly Button buttonCancel = new Button();
        /// <summary>
        /// While true, the button cancels the read. After the read, the same button closes the
        /// form.
        /// </summary>
        private bool reading;
        /// <summary>
        /// The result the button gives once reading has ended without records. It stays Cancel
        /// until ReadArchive sets it.
        /// </summary>
        private DialogResult closeResult = DialogResult.Cancel;

        protected ArcReadForm(ModBusMasterDevice mdev, int slaveNum, string text)
        {
            Reader = new ArcSectionReader(mdev, slaveNum);
            Text = text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 100);
            labelState.SetBounds(12, 9, 376, 20);
            progressBar.SetBounds(12, 35, 376, 23);
            buttonCancel.SetBounds(313, 68, 75, 23);
            buttonCancel.Text = "Отмена";
            Controls.AddRange(new Control[] { labelState, progressBar, buttonCancel });
            buttonCancel.Click += delegate
            {
                if (reading)
                    Reader.Cancel = true;
                else
                    DialogResult = closeResult;
            };
            // Closing the window during a read sets Cancel, so the loop in Read stops at its next
            // request.
            FormClosing += delegate { Reader.Cancel = true; };
            Reader.Progress = delegate(object sender, int progress, string stateStr)
            {
                progressBar.Value = progress;
                labelState.Text = stateStr;
                // Read runs on the UI thread, so DoEvents here is what lets a Cancel click or a
                // close get handled during reading.
                Application.DoEvents();
            };
            // Reading starts only once the window is visible, so progress can be drawn.
            Shown += delegate { ReadArchive(); };
        }

        /// <summary>
        /// Число считанных записей; -1 - ошибка (Reader.ErrorStr)
        /// </summary>
        protected abstract int Read();

        private void ReadArchive()
        {
            reading = true;
            int n = Read();
            reading = false;
            if (Reader.Cancel)
                DialogResult = DialogResult.Cancel;
            else if (n > 0)
                DialogResult = DialogResult.OK;
            else
            {
                // With zero records, Count, still holding the last header read, tells an empty
                // section apart from a search that found nothing.
                labelState.Text = n < 0 ? Reader.ErrorStr : (Reader.Count == 0 ? "Архив пуст" : "Записи не найдены");
                // Zero records is not an error, so closing then returns OK. An error returns
                // Cancel.
                closeResult = n < 0 ? DialogResult.Cancel : DialogResult.OK;
                buttonCancel.Text = "Закрыть";
            }
        }
    }
}
