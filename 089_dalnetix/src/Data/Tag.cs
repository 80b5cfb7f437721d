namespace dalnetix.Data
{
    /// <summary>
    /// Design data of a control, handed to it with SetData.
    /// </summary>
    public interface IData
    {
    }

    /// <summary>
    /// A communication object ("tag") of the home server as a frame shows it: its number, its last
    /// value or text and its unit. Register and Release subscribe to its changes at the client.
    /// </summary>
    public class Tag
    {
        public int ID { get; set; }
        public double Value { get; set; }
        public string Text { get; set; }
        public string Unit { get; set; }

        public void Register(CQuadEnvironment.DelegateOnTagChanged onTagChanged)
        {
            CQuadEnvironment._item.registerTag(ID, onTagChanged);
        }

        public void Release(CQuadEnvironment.DelegateOnTagChanged onTagChanged)
        {
            CQuadEnvironment._item.releaseTag(ID, onTagChanged);
        }
    }
}
