/*
 * Declares a uint-backed enum of blob kinds with explicit values, plus a covariant interface that
 * exposes a single read-only Default.
 */
namespace LordeNo.DataSource.ArmFluxus
{
    enum BlobType : uint
    {
        AFLX = 1481393729,
        PHCS = 1396918352,
        CACS = 1396916547,
        PRIS = 1397314128,
        PROS = 1397707344,
        SSCR = 1380143955,
        UBMA = 1095582293,
        UBFL = 1279672917,
        UBKR = 1380663893,
        UBCO = 1329807957,
        DDHW = 1464353860,
        CFGP = 1346848323,
        SENP = 1347306835,
        /// <summary>
        /// Obsolete members still exist and still convert from their numeric value, but any
        /// reference to them in code draws an obsolete warning at build time.
        /// </summary>
        [System.Obsolete("This Blob is obsolete")]
        PICP = 1346586960,
        PIC2 = 843270480,
        DGST = 1414743876,
        EOIL = 1279872837,
        [System.Obsolete("This Blob is obsolete")]
        EOIB = 1112100677,
        SNAP = 1346457171,
        DATL = 1280590148,
        DATC = 1129595204,
        FACD = 1145258310,
        V25F = 1177891414,
        MMEX = 1480936781,
        DUSG = 1196643652,
        DVAL = 1279350340,
        AFCP = 1346586177,
        INIS = 1397313097,
    }

    /// <summary>
    /// The interface is covariant because T appears only as a getter result, so a container of a
    /// derived type can be passed where one of its base type is expected.
    /// </summary>
    interface IDefaultContainer<out T>
    {
        T Default { get; }
    }
}
