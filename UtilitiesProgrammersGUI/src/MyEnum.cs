/*
 * Two-name sample enum that Program emits as an enum and serializes as an int.
 */
namespace UtilitiesProgrammersGUI
{
    public enum MyEnum
    {
        A,
        B
    }
}
