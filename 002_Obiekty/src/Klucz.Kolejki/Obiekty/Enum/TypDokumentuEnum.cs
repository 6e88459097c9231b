/*
 * Defines document types with fixed, explicit, non-sequential integer values; reordering members
 * leaves their numbers unchanged.
 */
namespace Obiekty
{
    public enum TypDokumentuEnum
    {
        FS = 2,
        RS = 4,
        ZK = 16,
        PZ = 10,
        WZ = 11,
        KP = 17,
    }
}
