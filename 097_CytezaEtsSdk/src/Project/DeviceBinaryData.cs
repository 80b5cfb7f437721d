/*
 * Wraps one binary data block of a project device, exposing its name and raw data with undoable
 * writes. It also links the block to the matching binary data definition of the device's
 * application program, found by name through the parent device's Hardware2Program. Writes to Data
 * are checked with ValidateWriteAccessWhileDeviceIsLocked, which also receives the parent device.
 * Name uses the plain ValidateWriteAccess check.
 */
using DeagleProject = Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
    public sealed class DeviceBinaryData : ProjectRelatedObject
    {
        private Ets.Sdk.Product.ApplicationBinaryData _applicationBinaryData;
		internal DeviceBinaryData(DeagleProject.DeviceBinaryData deagleObject, DomCollection parentCollection) : base(deagleObject, parentCollection.ParentInternal, parentCollection) { }

		public Cyteza.Ets.Sdk.Product.ApplicationBinaryData ApplicationBinaryData
		{
			get 
            {
                if(_applicationBinaryData == null)
                {
                    // Matches by name, not by object. The parent device must resolve a
                    // Hardware2Program, because a null one would throw here. The result is cached
                    // and is not reset in this class.
                    _applicationBinaryData = this.Parent.Hardware2Program.ApplicationProgram.ApplicationBinaryDatas[this.TypedDeagleObject.ApplicationBinaryData.Name];
                }
                return _applicationBinaryData; 
            }
		}

		public byte[] Data
		{
			get { return TypedDeagleObject.Data; }
			set
			{
                this.Root.ValidateWriteAccessWhileDeviceIsLocked(this.Parent, this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("Data", this, this.Data, value))
				{
					TypedDeagleObject.Data = value;
					undo.Commit();
				}
			}
		}

		public string Name
		{
			get { return TypedDeagleObject.Name; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("Name", this, this.Name, value))
				{
					TypedDeagleObject.Name = value;
					undo.Commit();
				}
			}
		}

		public Cyteza.Ets.Sdk.Project.Device Parent
		{
			get { return (Cyteza.Ets.Sdk.Project.Device)this.ParentInternal; }
		}

		public Cyteza.Ets.Sdk.Project.DeviceBinaryDataCollection ParentCollection
		{
			get { return (Cyteza.Ets.Sdk.Project.DeviceBinaryDataCollection)this.ParentCollectionInternal; }
		}

		internal new DeagleProject.DeviceBinaryData TypedDeagleObject
		{
			get { return (DeagleProject.DeviceBinaryData)(this.DeagleObject); }
		}

    }
}
