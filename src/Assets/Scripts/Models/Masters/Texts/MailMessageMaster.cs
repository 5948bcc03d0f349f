/*
 * Declares an internal class with no fields and only an empty constructor.
 */
namespace Assets.Scripts.Models.Masters.Texts
{
    class MailMessageMaster
    {
        public MailMessageMaster()
        {
        }
    }
}
