namespace DRAVEVIO.DALI.Communication
{
    using DRAVEVIO.DALI.Model;

    public static class ExtensionMethods
    { 
        /// <summary>
        /// Creates the property name without brackets: 'Command.ToString()'.
        /// </summary>
        /// <param name="command">The command to create unique property name.</param>
        /// <returns>The property name without brackets.</returns>
        public static string CreatePropertyName(this Command command)
        {
            return command.ToString();
        }

        /// <summary>
        /// Creates the property name with brackets 'Ch" + channel + CommandName'.
        /// </summary>
        /// <param name="command">The command to create unique property name.</param>
        /// <param name="channel">The channel</param>
        /// <returns>The property name with brackets.</returns>
        public static string CreatePropertyName(this Command command, byte channel)
        {
            return string.Format("Ch{0}{1}", channel, command);
        }

        /// <summary>
        /// Creates the property name with brackets 'Ch" + channel + CommandName + "From" + minFieldStrength + "To" + maxFieldStrength'.
        /// </summary>
        /// <param name="command">The command to create unique property name.</param>
        /// <param name="channel">The channel</param>
        /// <param name="from">The from</param>
        /// <param name="to">The to</param>
        /// <returns>The property name with brackets.</returns>
        public static string CreatePropertyName(this Command command, byte channel, byte from, byte to)
        {
            return string.Format("Ch{0}{1}.From{2}.To{3}", channel, command, from, to);
        }

        /// <summary>
        /// Creates the property name with brackets 'Ch" + channel + CommandName + item'.
        /// </summary>
        /// <param name="command">The command to create unique property name.</param>
        /// <param name="channel">The channel</param>
        /// <param name="itemNumber">The item number</param>
        /// <returns>The property name with brackets.</returns>
        public static string CreatePropertyName(this Command command, byte channel, byte itemNumber)
        {
            return string.Format("Ch{0}{1}{2}", channel, command, itemNumber);
        }

        /// <summary>
        /// Creates the property name with brackets 'Ch" + channel + CommandName + itemNumber'.
        /// </summary>
        /// <param name="command">The command to create unique property name.</param>
        /// <param name="channel">The channel</param>
        /// <param name="itemNumber">The item number</param>
        /// <param name="groupOrDevice">The group or device type. <see cref="GroupOrDevice"/></param>
        /// <returns>The property name with brackets.</returns>
        public static string CreatePropertyName(this Command command, byte channel, byte itemNumber, GroupOrDevice groupOrDevice)
        {
            return string.Format("Ch{0}{1}{2}{3}", channel, command, groupOrDevice, itemNumber);
        }
    }
}
