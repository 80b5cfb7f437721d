/*
 * Lets custom editors and converters find, through the ITypeDescriptorContext they receive, the
 * adapter behind a grid row, and pull shared objects from it. Each method tests context.Instance
 * against the adapter types, including adapter arrays, which a grid supplies when several objects
 * are selected. For arrays only the first element is used, except in GetObjectsFromContext, which
 * collects from every element.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Object.Attributes;

namespace BOSConfig.Editors.Common.Config.SettingsAdapters {
    public static class SettingsInfoGridAdapterHelpers {
        /// <summary>
        /// Returns null for a null context or an unmatched instance. Arrays must be non-empty.
        /// FunctionInfoGridAdapter is not recognised.
        /// </summary>
        public static NodeHost GetHostFromContext(ITypeDescriptorContext context) {
            if (context != null) {
                if (context.Instance is GenericSettingsInfoGridAdapter) {
                    return (context.Instance as GenericSettingsInfoGridAdapter).Host;
                }
                if (context.Instance is SettingsInfoGridAdapter[] settings) {
                    return settings[0].Host;
                }
                if (context.Instance is SettingsInfoGridAdapter setting) {
                    return setting.Host;
                }
                if (context.Instance is ControlSettingsInfoGridAdapter[] cSettings) {
                    return cSettings[0].Host;
                }
                if (context.Instance is ControlSettingsInfoGridAdapter cSetting) {
                    return cSetting.Host;
                }
            }
            return null;
        }
        
        /// <summary>
        /// GenericSettingsInfoGridAdapter is not tested here, so it reaches the fallback. The
        /// fallback requires at least one open form, and the first must implement IConfigMain, or
        /// the cast or index throws.
        /// </summary>
        public static IConfig GetIConfigFromContext(ITypeDescriptorContext context) {
            if (context != null) {
                if (context.Instance is SettingsInfoGridAdapter[] settings) {
                    return settings[0].Config;
                }
                if (context.Instance is SettingsInfoGridAdapter setting) {
                    return setting.Config;
                }
                if (context.Instance is ControlSettingsInfoGridAdapter[] cSettings) {
                    return cSettings[0].Config;
                }
                if (context.Instance is ControlSettingsInfoGridAdapter cSetting) {
                    return cSetting.Config;
                }
            }
            return ((IConfigMain) Application.OpenForms[0]).IConfigPanel;
        }

        /// <summary>
        /// context must be non-null. Array elements contribute their ThemePanel even when it is
        /// null. An unmatched instance yields an empty list.
        /// </summary>
        public static List<object> GetObjectsFromContext(ITypeDescriptorContext context) {
            var list = new List<object>();
            if (context.Instance is SettingsInfoGridAdapter[] settings) {
                foreach (SettingsInfoGridAdapter s in settings) {
                    list.Add(s.ThemePanel);
                }
            }
            if (context.Instance is SettingsInfoGridAdapter setting) {
                // A single adapter falls back to its Host when it has no ThemePanel.
                if(setting.ThemePanel != null)
                    list.Add(setting.ThemePanel);
                else {
                    list.Add(setting.Host);
                }
            }
            
            if (context.Instance is ControlSettingsInfoGridAdapter[] cSettings) {
                foreach (ControlSettingsInfoGridAdapter c in cSettings) {
                    list.Add(c.Object);
                }
                
            }
            if (context.Instance is ControlSettingsInfoGridAdapter cSetting) {
                list.Add(cSetting.Object);
            }
            return list;
        }

        /// <summary>
        /// Only control adapters carry a panel here; every other instance gives null.
        /// </summary>
        public static IThemePanel GetPanelFromContext(ITypeDescriptorContext context) {
            if (context.Instance is ControlSettingsInfoGridAdapter[] settings) {
                return settings[0].ThemePanel;
            }
            if (context.Instance is ControlSettingsInfoGridAdapter setting) {
                return setting.ThemePanel;
            }
            return null;
        }

        /// <summary>
        /// Matches the row's PropertyDescriptor name against each setting Name. The loop does not
        /// stop at a match, so the last match wins, and null is returned when nothing matches or
        /// the adapter type is different.
        /// </summary>
        public static List<string> GetObjectReferenceTypes(ITypeDescriptorContext context) {
            List<string> types = null;
            PropertyDescriptor pd = context.PropertyDescriptor;
            if (context.Instance is SettingsInfoGridAdapter sigs) {
                foreach (NodeSettingData data in sigs.SettingList) {
                    if (data.Name == pd.Name) {
                        types = data.ObjectReferenceTypes;
                    }
                }
            }
            if (context.Instance is GenericSettingsInfoGridAdapter gsigs) {
                foreach (SettingData data in gsigs.SettingList) {
                    if (data.Name == pd.Name) {
                        types = data.ObjectReferenceTypes;
                    }
                }
            }
            return types;
        }
    }
}
