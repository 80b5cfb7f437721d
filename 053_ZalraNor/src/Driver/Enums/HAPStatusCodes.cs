namespace ZalraNor.Driver.Enums
{
    /// <summary>
    /// Negative values are the protocol's own status numbers and are sent as they are, so they must
    /// not be renumbered; zero is the only success value.
    /// </summary>
    public enum HAPStatusCodes
    {
        Success = 0,                      /* Success. */
        RequestDenied = -70401,    /* Request denied due to insufficient privileges. */
        UnableToCommunicate = -70402,    /* Unable to communicate with requested service (e.g. powered off). */
        ResourceBusy = -70403,    /* Resource is busy; try again. */
        CannotWriteToReadOnly = -70404,    /* Can't write to read-only resource. */
        CannotReadFromWriteOnly = -70405,    /* Can't read from write-only resource. */
        NotificationNotSupported = -70406,    /* Notification is not supported for characteristic. */
        OutOfResources = -70407,    /* Out of resources to process request. */
        TimedOut = -70408,    /* Operation timed out. */
        DoesNotExists = -70409, /* Resource does not exist. */
        ResourceDoesNotExist = DoesNotExists,
        InvalidValue = -70410, /* Can't write new value. */
        InsufficientAuthorization = -70411  /* Insufficient Authorization */
    }
}
