/*
 * Declares the account event callback type and the POP3 or IMAP server protocol choice.
 */
using MailBee.Pop3Mail;
using MailBee.ImapMail;

namespace hs_client_quad_email
{
    internal delegate void DelegateOnAccountEvent(CEmailAccount account);

    internal enum ServerProtocolType
    {
        POP3 = 0,
        IMAP = 1
    };
}
