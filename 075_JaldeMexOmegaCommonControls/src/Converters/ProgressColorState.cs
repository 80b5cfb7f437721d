namespace JaldeMex.Omega.Common.Controls.Converters
{
    /// <summary>
    /// Colors used to display the progessBar
    /// </summary>
    public enum ProgressColorState
    {
        /// <summary>
        /// Gray color if the consumption is equal to 0
        /// </summary>
        Grey = 0,

        /// <summary>
        /// Green color if the consumption is less than 80%
        /// </summary>
        Green,

        /// <summary>
        /// Orange color if the consumption is between 80% and 100%
        /// </summary>
        Orange,

        /// <summary>
        /// Red color if the consumption is more than 100%
        /// </summary>
        Red
    }
}
