/*
 * Wraps a property change in an undo marker on the object's parent project: the constructor opens
 * a marker, Commit commits it, and Dispose rolls it back unless Commit ran first.
 */
using System;
using System.Resources;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.Naming;

namespace Cyteza.Ets.Sdk
{
  /// <summary>
  /// Support our undo-idiom. 
  /// </summary>
  internal class PropertyChangeUndoSupport: IDisposable
  {
    private bool                     _committed;
    private ProjectRelatedDomObject  _deagleObject;

    public PropertyChangeUndoSupport(string propertyName, DomObject domObject, object oldValue, object newValue)
    {
      _deagleObject = (ProjectRelatedDomObject)domObject.DeagleObject;

      // The description fills the resource format with the property's display name, the object,
      // and the old and new values.
      _deagleObject.ParentProject.OpenUndoMarker(
          string.Format(s_resources.GetString("PropertyChangedUndoMarkerDescription"),
              PropertyNames.GetPropertyName(propertyName), 
              _deagleObject,
              TranslatePropertyValue(oldValue), 
              TranslatePropertyValue(newValue)
          )
      );

      _committed = false;
    }

    private static object TranslatePropertyValue(object value)
    {
      if (null == value)
      {
        // A null value is shown by a resource text, so the description never holds an empty slot.
        return s_resources.GetString("PropertyValueNull");
      }

      return value;
    }

    public void Commit()
    {
      _deagleObject.ParentProject.CommitOpenUndoMarker();
      _committed = true;
    }

    public void Dispose()
    {
      // Disposing without Commit, for example when the change throws inside a using block, rolls
      // the open marker back.
      if (!_committed)
      {
        _deagleObject.ParentProject.RollbackOpenUndoMarker();
      }
    }

    private static ResourceManager s_resources = new System.Resources.ResourceManager(typeof (PropertyChangeUndoSupport));
  }
}
