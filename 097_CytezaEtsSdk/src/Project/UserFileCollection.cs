/*
 * Holds the user files attached to a project. It enumerates their wrappers, finds them by position
 * or by filename, and adds or deletes them through the underlying object-model collection. Add and
 * Delete check write access first. CreateInstance builds a UserFile wrapper for an object-model
 * item, with the project as parent and this collection as its collection. Add builds its returned
 * wrapper directly in the same way.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a collection of <see href="UserFile"/>s.
    /// </summary>
    public sealed class UserFileCollection : DomCollection, IEnumerable<UserFile>
    {
        internal UserFileCollection(ReadOnlyDomCollection deagleCollection, DomObject parentObject) : base(deagleCollection, parentObject)
        {
        }

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            return new UserFile(deagleObject as Cyteza.Ets.ObjectModel.Project.UserFile, (Project)this.ParentInternal, this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.IEnumerator`1"/> object that can be
        /// used to iterate through the collection.
        /// </returns>
        public IEnumerator<UserFile> GetEnumerator()
        {
            // Only values that are UserFile wrappers are yielded, in InnerList's value order.
            return this.InnerList.Values.OfType<UserFile>().GetEnumerator();
        }

        /// <summary>
        /// Gets the project containing this user file collection.
        /// </summary>
        /// <value>The project.</value>
        public new Project Parent
        {
            get
            {
                return (Project)ParentInternal;
            }
        }

        /// <summary>
        /// Gets the <see cref="UserFile"/> located at the specified index in this collection.
        /// </summary>
        /// <param name="index">The index.</param>
        public new UserFile this[int index]
        {
            get
            {
                // The base indexer's result is cast, so an index outside the collection fails in
                // the base indexer before the cast.
                return (UserFile)base[index];
            }
        }

        /// <summary>
        /// Gets the <see cref="UserFile"/> with the specified filename
        /// </summary>
        /// <example>
        /// "knxproj\mytestfile.txt"
        /// </example>
        /// <param name="name">The name of the user file without cyteza or ap.</param>
        /// <returns>The user file with the specific name.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     <list type="bullet">
        ///         <item>
        ///             <description>If there is no user file with the specified name.</description>
        ///         </item>
        ///     </list>
        /// </exception>
        public UserFile this[string name]
        {
            get
            {
                // This is a linear search over this collection's enumerator, using ordinal,
                // case-sensitive string equality, and the first match wins if filenames repeat.
                // For example, "knxproj\mytestfile.txt" does not match a file stored as
                // "KNXPROJ\mytestfile.txt". A null name matches only a file whose Filename is
                // null.
                var userFile = (from p in this where p.Filename == name select p).FirstOrDefault();

                if (userFile == null)
                {
                    // A missing file is reported as an exception, never as a null result.
                    throw new System.ArgumentOutOfRangeException("name");
                }

                return userFile;
            }
        }

        /// <summary>
        /// Deletes the specified user file
        /// </summary>
        /// <param name="userFile">The user file.</param>
        public void Delete(UserFile userFile)
        {
            // Write access is checked before the underlying delete runs, so a refused call changes
            // nothing.
            this.Root.ValidateWriteAccess(this);

            (this.DeagleCollection as Cyteza.Ets.ObjectModel.Project.UserFileCollection).Delete(userFile.DeagleObject as Cyteza.Ets.ObjectModel.Project.UserFile);
        }

        /// <summary>
        /// Adds the specified user file with a comment.
        /// </summary>
        /// <param name="filename">The filename, including the directory.</param>
        /// <param name="comment">The comment.</param>
        /// <example>
        /// The directory should include the baseFolder and be relative to the project filename
        /// baseFolder\mytestfile.txt
        /// </example>
        /// <returns>The user file that was added to the project.</returns>
        public UserFile Add(string filename, string comment)
        {
            this.Root.ValidateWriteAccess(this);

            // The filename and comment are passed to the object-model collection unchanged. A null
            // comment arrives here from the one-argument Add.
            Cyteza.Ets.ObjectModel.Project.UserFile deagleObject = (this.DeagleCollection as Cyteza.Ets.ObjectModel.Project.UserFileCollection).Add(filename, comment);

            // The new object-model file is wrapped in a fresh UserFile whose parent is this
            // collection's project.
            return new UserFile(deagleObject, this.Parent, this);
        }

        /// <summary>
        /// Adds the specified user file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>The user file that was added to the project.</returns>
        /// <example>
        /// The directory should include the baseFolder and be relative to the project filename
        /// baseFolder\mytestfile.txt
        /// </example>
        public UserFile Add(string filename)
        {
            this.Root.ValidateWriteAccess(this);

            // Delegates with a null comment, so both overloads share one add path.
            return Add(filename, null);
        }
    }
}
