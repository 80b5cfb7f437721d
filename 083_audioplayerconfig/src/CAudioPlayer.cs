using System.Xml;
using System.Collections.Generic;
using de.cyteza.config_framework;

namespace audio_player_config
{
	public class CAudioPlayer : IPlugin
	{
        #region IPlugin

        public void Init(string _defaultLang, XmlReader _configXml, CPluginImageManager _pim)
        {

        }

        public void LoadFromArray(byte[] _data)
        {

        }

        public void SaveToArray(out byte[] _data)
        {
            _data = null;
        }

        /// <summary>
        /// Adds all links to runtime plugins 
        /// </summary>
        public void GetLinks(ref List<CPluginLink> _lst)
        {

        }

        public CPluginListItems GetChilds()
		{
            return new CPluginListItems();
        }

        public void OnSelectChild(CPluginListItem _child, CGridFields cfg)
        {

        }

        public CPluginListItem CreateChild()
        {
            return null;
        }

        public bool DeleteChild(CPluginListItem _child)
        {
            return false;
        }

        public void OnItemChanged(CHsBase _item, ItemChangedTypes _type)
        {

        }

        public bool Validate(ref List<CPluginErrorItem> _lst)
        {
            return true;
        }

        public void Free()
        {
        }

        public void MoveChildUp(CPluginListItem _child)
        {
        }

        public void MoveChildDown(CPluginListItem _child)
        {
        }

        public void OnSelectNode(CGridFields _fields)
        {
            _fields.HelpTopic = "/html/index.html";
        }

        public void OnGridChanged()
        {
        }

        /// <summary>
        /// Returns if the plugin allows to add childs
        /// </summary>
        public bool CanAddChilds()
        {
            return false;
        }

        /// <summary>
        /// Returns if the plugin allows to delete childs
        /// </summary>
        public bool CanDeleteChilds()
        {
            return false;
        }

        /// <summary>
        /// Returns if the plugin allows to change the order of childs
        /// </summary>
        public bool CanMoveChilds()
        {
            return false;
        }

        /// <summary>
        /// Tells Hologram if a drag&drop operation is currently allowed, or not
        /// </summary>
        public bool CanDrop(DragDropDestination _destination, CHsBase _item, int _fieldID)
        {
            return false;
        }

        /// <summary>
        /// Informs the plugin that the user has dragged an item over the grid
        /// </summary>
        public void DropOverGrid(CHsBase _item, int _fieldID)
        {
        }

        /// <summary>
        /// Informs the plugin that the user has dragged an item over the list
        /// </summary>
        public CPluginListItem DropOverList(CHsBase _item)
        {
            return null;
        }

        #endregion IPlugin
    }
}
