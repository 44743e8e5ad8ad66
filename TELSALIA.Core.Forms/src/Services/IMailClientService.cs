/*
 * Contract for opening a mail client with a given email address string.
 */
namespace TELSALIA.Core.Forms.Services
{
    public interface IMailClientService
    {
        void Open (string email);
    }
}
