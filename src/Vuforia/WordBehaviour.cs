/*
 * Declares a concrete subclass of WordAbstractBehaviour that adds no members.
 */
namespace Vuforia
{
    public class WordBehaviour : WordAbstractBehaviour
    {
    }
}
