/*
 * Wraps a project connector from the underlying object model as an SDK object. It lets callers
 * read and write its Acknowledge and Send flags and read the group address it links to. Each
 * setter checks write access on the root, then opens an undo scope, assigns the flag and commits.
 * The group address is found by climbing its group range chain to the top. The code then descends
 * the matching SDK collections from the installation and caches the result.
 */
using DeagleProject = Cyteza.Ets.ObjectModel.Project;
namespace Cyteza.Ets.Sdk.Project
{
    public sealed class Connector : ProjectRelatedObject
    {
        /// <summary>
        /// Holds null until GroupAddress is first read, and nothing in this class resets it
        /// afterwards.
        /// </summary>
        private Cyteza.Ets.Sdk.Project.GroupAddress _groupAddress;

		internal Connector(DeagleProject.Connector deagleObject, DomCollection parentCollection) : base(deagleObject, parentCollection.ParentInternal, parentCollection) { }

		public bool Acknowledge
		{
			get { return TypedDeagleObject.Acknowledge; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				// Commit is reached only after the assignment returns, so an exception from the
				// underlying setter leaves the undo scope uncommitted.
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("Acknowledge", this, this.Acknowledge, value))
				{
					TypedDeagleObject.Acknowledge = value;
					undo.Commit();
				}
			}
		}

		public Cyteza.Ets.Sdk.Project.GroupAddress GroupAddress
		{
			get
			{
                if (_groupAddress == null)
                {
                    // Requires the connector to have an underlying group address, because a null
                    // one would throw on the next line.
                    Cyteza.Ets.ObjectModel.Project.GroupAddress deagleGroupAddress = this.TypedDeagleObject.GroupAddress;
                    Cyteza.Ets.ObjectModel.Project.GroupRange deagleGroupRange = deagleGroupAddress.GroupRange;
                    Cyteza.Ets.Sdk.Project.GroupRange groupRange = this.GetGroupRange(deagleGroupRange);
                    // The range's GroupAddresses indexer takes the underlying address and returns
                    // a base type, hence the cast.
                    _groupAddress = (Cyteza.Ets.Sdk.Project.GroupAddress)groupRange.GroupAddresses[deagleGroupAddress];
                }
                return _groupAddress;
			}
		}

        private Cyteza.Ets.Sdk.Project.GroupRange GetGroupRange(DeagleProject.GroupRange deagleRange)
        {
            // Recursion climbs first and resolves on the way back. For range C under B under
            // top-level A, the chain resolves Installation.GroupRanges[A], then A.GroupRanges[B],
            // then B.GroupRanges[C].
            if (deagleRange.ParentGroupRange != null)
            {
                Cyteza.Ets.Sdk.Project.GroupRange parentGroupRange = this.GetGroupRange(deagleRange.ParentGroupRange);
                return (Cyteza.Ets.Sdk.Project.GroupRange)parentGroupRange.GroupRanges[deagleRange];
            }
            else
            {
                return (Cyteza.Ets.Sdk.Project.GroupRange)this.ParentInstallation.GroupRanges[deagleRange];
            }
        }

		public Cyteza.Ets.Sdk.Project.ComObjectInstanceRef Parent
		{
			get { return (Cyteza.Ets.Sdk.Project.ComObjectInstanceRef)this.ParentInternal; }
		}

		public Cyteza.Ets.Sdk.Project.ConnectorCollection ParentCollection
		{
			get { return (Cyteza.Ets.Sdk.Project.ConnectorCollection)this.ParentCollectionInternal; }
		}

		public bool Send
		{
			get { return TypedDeagleObject.Send; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("Send", this, this.Send, value))
				{
					TypedDeagleObject.Send = value;
					undo.Commit();
				}
			}
		}

		internal new DeagleProject.Connector TypedDeagleObject
		{
			get { return (DeagleProject.Connector)(this.DeagleObject); }
		}
    }
}
