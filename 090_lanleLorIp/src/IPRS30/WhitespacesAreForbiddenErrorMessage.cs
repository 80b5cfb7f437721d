/*
 * An error-level message whose localized text, about group names containing whitespace, is looked
 * up once at construction.
 */
using lanleLor.Base.Localization;
using lanleLor.Utils;

namespace lanleLor.Ip.IPRS30
{
    public class WhitespacesAreForbiddenErrorMessage : MessageWithLevel
    {
        public WhitespacesAreForbiddenErrorMessage()
        {
            MessageLevel = MessageLevel.Error;
            Message = LocalizableStrings.Instance.GetString("GroupNameCannotContainWhitespaces");
        }
    }
}
