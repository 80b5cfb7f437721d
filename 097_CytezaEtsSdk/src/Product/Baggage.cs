using System;
using DO = Cyteza.Ets.ObjectModel;
using DOProduct = Cyteza.Ets.ObjectModel.Product;
using CytezaEnum = Cyteza.Ets.Common.Types;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents a bag of additional information in the vendor
    /// specific extension of an application program.
    /// </summary>
    public sealed class Baggage : DomObject
    {
        internal Baggage(DOProduct.Baggage deagleObject, BaggageCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public Manufacturer Parent
        {
            get { return (Manufacturer)ParentInternal; }
        }

        /// <summary>
        /// Gets the parent collection.
        /// </summary>
        /// <value>The parent collection.</value>
        public new BaggageCollection ParentCollection
        {
            get { return (BaggageCollection)ParentCollectionInternal; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public String Name
        {
            get { return TypedDeagleObject.Name; }
        }

        /// <summary>
        /// Gets the target path.
        /// </summary>
        /// <value>The target path.</value>
        public String TargetPath
        {
            get { return TypedDeagleObject.TargetPath; }
        }

        /// <summary>
        /// Gets a value indicating whether [install on import].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [install on import]; otherwise, <c>false</c>.
        /// </value>
        public bool InstallOnImport
        {
            get { return TypedDeagleObject.InstallOnImport; }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public String Version
        {
            get { return TypedDeagleObject.Version; }
        }

        /// <summary>
        /// Gets the time info.
        /// </summary>
        /// <value>The time info.</value>
        public DateTime TimeInfo
        {
            get { return TypedDeagleObject.TimeInfo; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Baggage"/> is hidden.
        /// </summary>
        /// <value><c>true</c> if hidden; otherwise, <c>false</c>.</value>
        public bool Hidden
        {
            get { return TypedDeagleObject.Hidden; }
        }

        /// <summary>
        /// Gets a value indicating the read only state
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        public bool ReadOnly
        {
            get { return TypedDeagleObject.ReadOnly; }
        }

        /// <summary>
        /// Gets a value indicating whether [16 bit group address enabled].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [16 bit group address enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool GroupAddress16BitEnabled
        {
            get { return TypedDeagleObject.GroupAddresses16BitEnabled; }
        }

        DOProduct.Baggage TypedDeagleObject
        {
            get { return (DOProduct.Baggage)DeagleObject; }
        }
    }
}
