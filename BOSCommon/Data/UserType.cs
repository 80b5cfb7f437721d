namespace BOSCommon.Data
{
    /// <summary>Access privileges of a user, from the system account down to the most limited.</summary>
    public enum UserType
    {
        System,
        Owner,
        Administrator,
        Admin = Administrator,
        SuperUser,
        Normal,
        Guest,
        BareLimited,
    }
}
