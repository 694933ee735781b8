/*
 * Gives each sheet type code a fixed integer from 1 to 15, which the queries send as
 * request.trans.
 */
namespace fendeVel.NordeVel.DataAccess
{
    public enum SheetTypeEnum : int
    {
        CR = 1,
        DI = 2,
        DM = 3,
        DO = 4,
        IPAD = 5,
        MI = 6,
        MO = 7,
        PC = 8,
        PDJ = 9,
        PI = 10,
        PLAN = 11,
        PO = 12,
        PS = 13,
        SO = 14,
        VS = 15,
    }
}
