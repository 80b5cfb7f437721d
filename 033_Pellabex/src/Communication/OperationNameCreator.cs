/*
 * Extension methods on Command that build a dot-separated operation name from the command's
 * ToString text plus optional channel, index, id, part or name details.
 */
namespace Pellabex.Communication
{
    public static class OperationNameCreator
    {
        public static string CreateOperationName(this Command command)
        {
            return command.ToString();
        }

        public static string CreateChannelOperationName(this Command command, ushort channel, byte index)
        {
            return string.Format("{0}.Channel-{1}.Index-{2}", command, channel, index);
        }

        public static string CreateChannelsOperationName(this Command command, string name)
        {
            return string.Format("{0}.AllChannels.{1}", command, name);
        }

        public static string CreateReadStringChannelOperationName(this Command command, ushort channel, byte index)
        {
            return string.Format("{0}.ReadString.Channel-{1}.Index-{2}", command, channel, index);
        }

        /// <summary>
        /// Either value may be null. For example, id 3 with a null channel gives the command text
        /// followed by .BinaryBlock-3, and with both null the command text comes back alone.
        /// </summary>
        public static string CreateReadBinaryBlockOperationName(this Command command, int? id, ushort? channel)
        {
            var suffix = channel == null ? "" : string.Format("Channel-{0}", channel);
            var prefix = id == null ? "" : string.Format(".BinaryBlock-{0}", id);
            return string.Format("{0}{1}{2}", command, prefix, suffix);
        }

        /// <summary>
        /// The part segment is written before the id, so part 2 and id 7 give the command text
        /// followed by .Part-2.Id-7. A call with only the command binds to the overload above.
        /// </summary>
        public static string CreateOperationName(this Command command, int? id, int? part = null)
        {
            var suffix = part == null ? "" : string.Format(".Part-{0}", part);
            var prefix = id == null ? "" : string.Format(".Id-{0}", id);

            return string.Format("{0}{1}{2}", command, suffix, prefix);
        }
    }
}
