/*
 * Display model for a unicast group's name badge. It colours its background from the name and
 * shows a warning sign when the group's own check reports messages. It subscribes to the group's
 * UnicastGroupUpdated event, so each update reruns UpdateUnicastGroupStatus with the sender.
 * Switching to another group moves the subscription to that group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Localization;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.Helpers;
using lanleLor.Ip.IPRS30;
using lanleLor.Utils;

namespace lanleLor.Ip.ViewModels.Unicast
{
	public class UnicastGroupNameViewModel : ViewModelBase, IDisposable
	{
	    private string _name;
	    private Brush _color;
	    private readonly IUnicastGroupNameToColorMapper _unicastGroupNameToColorMapper;
		private readonly IDispatcherService _dispatcherService;

		public UnicastGroupNameViewModel(UnicastGroup unicastGroup, IUnicastGroupNameToColorMapper unicastGroupNameToColorMapper, IDispatcherService dispatcherService)
		{
		    _unicastGroupNameToColorMapper = unicastGroupNameToColorMapper;
			_dispatcherService = dispatcherService;
			UpdateUnicastGroupStatus(unicastGroup);
		}

	    private Visibility _warningSignVisibility = Visibility.Collapsed;

	    public Visibility WarningSignVisibility
	    {
	        get { return _warningSignVisibility; }
	        set
	        {
	            _warningSignVisibility = value;
	            OnPropertyChanged("WarningSignVisibility");
	        }
	    }

	    public UnicastGroup UnicastGroup { get; private set; }

	    public string Name
	    {
	        get { return _name; }
	        set
	        {
				_name = value;
				// The brush is built inside the dispatcher service's Invoke from the mapper's
				// colour for the new name. Background raises its own notification before Name
				// does.
				_dispatcherService.Invoke(() => { Background = new SolidColorBrush(_unicastGroupNameToColorMapper.Map(_name)); });
				OnPropertyChanged("Name");
	        }
	    }

	    public Brush Background
	    {
	        get { return _color; }
	        set { _color = value; OnPropertyChanged("Background"); }
	    }

        internal void UpdateUnicastGroupStatus(UnicastGroup unicastGroup)
		{
			// ReBindEvents runs while UnicastGroup still holds the old group, so it can
			// unsubscribe from that group before the new one is stored.
			ReBindEvents(UnicastGroup, unicastGroup);
			UnicastGroup = unicastGroup;
		    // A null group yields no messages, so the warning sign collapses; a message of any
		    // level makes it visible.
		    UnicastGroupValidationMessages = UnicastGroup!=null ? UnicastGroup.CheckUnicastGroup() : Enumerable.Empty<MessageWithLevel>();
            WarningSignVisibility = UnicastGroupValidationMessages.Any() ? Visibility.Visible : Visibility.Collapsed;
		}

	    public IEnumerable<MessageWithLevel> UnicastGroupValidationMessages { get; set; }

        private void ReBindEvents(UnicastGroup oldUnicastGroup, UnicastGroup newUnicastGroup)
		{
			// Returns early when the same group is passed again, such as when the update handler
			// passes it back, which avoids a second subscription.
			if (oldUnicastGroup != null && oldUnicastGroup.Equals(newUnicastGroup)) return;
			if(UnicastGroup!=null) UnicastGroup.UnicastGroupUpdated -= UnicastGroupUpdated;
			UnicastGroup = newUnicastGroup;
			if(UnicastGroup!=null) UnicastGroup.UnicastGroupUpdated += UnicastGroupUpdated;
		}

		private void UnicastGroupUpdated(object sender, EventArgs e)
		{
			// Assumes the sender is a UnicastGroup; any other sender makes the cast throw
			// InvalidCastException.
			UpdateUnicastGroupStatus((UnicastGroup)sender);
		}
	}
}
