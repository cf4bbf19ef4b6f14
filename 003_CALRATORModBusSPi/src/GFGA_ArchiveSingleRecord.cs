using System;

using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// Plain field holder for one archive record. Nothing here checks the ranges given in the field
    /// comments.
    /// </summary>
    class GFGA_ArchiveSingleRecord
    {
        public UInt32 Adr;           // адрес записи в архиве (0...65535)
        public UInt32 TimeWork;      // наработка (0...65535 с)
        public UInt32 TimeUnwork;    // простой (0... 65535 с)
        /// <summary>
        /// DateTime is a value type and cannot hold the "---------" text. An unset record keeps
        /// DateTime.MinValue.
        /// </summary>
        public DateTime RecordDate;  // дата записи (дата или "---------")
        /// <summary>
        /// Single keeps about 7 significant digits. Whole volumes above 16777216 are not held
        /// exactly, so 99999999 is stored as 100000000.
        /// </summary>
        public Single Vr;            // приведенный объем (0...99999999 м3), рабочие условия
        public Single Vn;            // приведенный объем (0...99999999 м3), нормальные условия
        public Single Vvost_r;       // возвращенный объем (0...99999999 м3), рабочие условия
        public Single Vvost_n;       // возвращенный объем (0...99999999 м3), нормальные условия
        public Single Vsum_r;        // суммарный объем (0...99999999 м3), рабочие условия
        public Single Vsum_n;        // суммарный объем (0...99999999 м3), нормальные условия
        public Single Qr_sr;         // средний расход, рабочие условия
        public Single Qn_sr;         // средний расход, нормальные условия
        public Single Tsr;           // средняя температура (-100...+100 °C)
        public Single Psr;           // среднее давление (0...300 атм)
        public Single SumT;          // сумма температур
        public Single SumP;          // сумма давлений
        public Single Ksg;           // сжимаемость газа
        public Single Kper;          // число Рейнольдса
        public UInt32 Kod_NS;        // код НС
        public UInt16 cnt_has;      // количество часовых сумм
        public UInt16 cnt_NS;       // общее кол-во НС
        public UInt16 dTimeArchive; // длительность записи архива
        public UInt16 lengthRecArchive; // длина записи
        /// <summary>
        /// Stays null until assigned. Nothing here sizes it.
        /// </summary>
        public UInt32[] timeNS;        // время НС
        public UInt16 CRC16;         // контрольная сумма
    }
}
