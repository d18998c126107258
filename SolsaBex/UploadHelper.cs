/*
 * Declares UploadHelper, a public class with no members.
 */
namespace SolsaBex
{
    public class UploadHelper
    {
    }
}
