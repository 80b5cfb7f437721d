/*
 * Lists, finds, adds and deletes the named binary data blocks stored on a device, on top of an
 * underlying object-model collection. Reads go through the base collection's stored wrappers, cast
 * or filtered to DeviceBinaryData. The name lookup scans those wrappers with LINQ. Add and Delete
 * cast the underlying collection to the object-model binary data collection and call it directly,
 * wrapping the added object in a new DeviceBinaryData owned by this collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DeagleProject = Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
	/// <summary>
	/// Represents a collection of device related binary data.
	/// </summary>
	public sealed class DeviceBinaryDataCollection : DomCollection, IEnumerable<DeviceBinaryData>
	{
		/// <summary>
		/// The constructor takes any DomObject as parent, but Parent only works when it is a
		/// Device.
		/// </summary>
		internal DeviceBinaryDataCollection(Cyteza.Ets.ObjectModel.ReadOnlyDomCollection deagleCollection, DomObject parentObject)
			: base(deagleCollection, parentObject)
		{
		}


		/// <summary>
		/// Returns the parent <see cref="Device"/> object.
		/// </summary>
		public new Device Parent
		{
			// The cast throws InvalidCastException if the parent given to the constructor is not a
			// Device.
			get { return (Device)ParentInternal; }
		}

		/// <summary>
		/// Returns the <see cref="DeviceBinaryData"/> at the specified index.
		/// </summary>
		/// <param name="index">
		/// Zero-based index into the collection.
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <c>index</c> is not a valid index in the collection.
		/// </exception>
		public new DeviceBinaryData this[int index]
		{
			get { return (DeviceBinaryData)base[index]; }
		}

		/// <summary>
		/// Returns the <see cref="DeviceBinaryData"/> with the specified name.
		/// </summary>
		/// <param name="name">
		/// Unique name of the item.
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// There is no item with the specified name.
		/// </exception>
		public DeviceBinaryData this[string name]
		{
			get
			{
				// This is a linear scan using the typed enumerator; string equality is ordinal and
				// case-sensitive, so "Data" does not match "data", and with two equal names the
				// first enumerated item wins.
				DeviceBinaryData result = this.Where(data =>
							data.Name == name).FirstOrDefault();

				// A missing name throws instead of returning null, so callers must catch the
				// exception or check the names by enumerating first.
				if (result == null)
					throw new ArgumentOutOfRangeException("name");

				return result;
			}
		}

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.IEnumerator"></see> that can be used to iterate
		/// through the collection.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Creates an instance <c>DeviceBinaryData</c>.
		/// </summary>
		/// <param name="deagleObject">
		/// The corresponding value from the Deagle ObjectModel.
		/// </param>
		internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
		{
			return new DeviceBinaryData((DeagleProject.DeviceBinaryData)deagleObject, this);
		}


		/// <summary>
		/// Adds a new <c>DeviceBinaryData</c> to collection.
		/// </summary>
		/// <param name="name">
		/// Value to be used as a initial name of the value.
		/// </param>
		/// <returns>
		/// The newly added <c>DeviceBinaryData</c>.
		/// </returns>
		public DeviceBinaryData Add(string name)
		{
			// The "as" cast gives null if the underlying collection is another
			// ReadOnlyDomCollection type, and the call then throws NullReferenceException.
			DeagleProject.DeviceBinaryData newItem = (DeagleCollection as DeagleProject.DeviceBinaryDataCollection).Add(name);

			// The result is a new wrapper around the added object, built here rather than taken
			// from InnerList.
			return new DeviceBinaryData(newItem, this);
		}

		/// <summary>
		/// Deletes the specified <c>DeviceBinaryData</c>.
		/// </summary>
		/// <param name="deviceBinaryData">
		/// <c>DeviceBinaryData</c> to delete.
		/// </param>
		public void Delete(DeviceBinaryData deviceBinaryData)
		{
			(DeagleCollection as DeagleProject.DeviceBinaryDataCollection).Delete(deviceBinaryData.DeagleObject as DeagleProject.DeviceBinaryData);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="IEnumerator{DeviceBinaryData}"/> that can be used to iterate
		/// through the collection.
		/// </returns>
		public new IEnumerator<DeviceBinaryData> GetEnumerator()
		{
			// OfType filters out nulls and values of other types, which is why no cast can fail
			// during enumeration.
			return this.InnerList.Values.OfType<DeviceBinaryData>().GetEnumerator();
		}
	}
}
