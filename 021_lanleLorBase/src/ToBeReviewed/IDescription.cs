namespace lanleLor.Base.ToBeReviewed
{
    public interface IDescription
    {
        string Name { get; set; }
    }
}
