/*
 * Semantic actions, each tagged with its "Alexa.Actions." name in a Description attribute. None,
 * the default 0, has no tag.
 */
using System.ComponentModel;

namespace ObdaLio.Common.Enums
{
    public enum AlexaSemanticsActionEnum
    {
        None,
        [Description("Alexa.Actions.Open")]
        Open,
        [Description("Alexa.Actions.Close")]
        Close,
        [Description("Alexa.Actions.Raise")]
        Raise,
        [Description("Alexa.Actions.Lower")]
        Lower
    }
}
