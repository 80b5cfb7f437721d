using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using lanleLor.Base.ViewModels;
using lanleLor.Utils;

namespace lanleLor.Ip.ViewModels.Unicast
{
    /// <summary>The messages (warnings, errors, results) of a unicast group dialog.</summary>
    public class UnicastLogViewModel : ViewModelBase
    {
        public ObservableCollection<MessageWithLevel> Messages { get; } = new ObservableCollection<MessageWithLevel>();

        public void Add(IEnumerable<MessageWithLevel> messages)
        {
            foreach (var message in messages)
                Messages.Add(message);
        }

        public void Remove(Predicate<MessageWithLevel> predicate)
        {
            Messages.Remove(predicate);
        }

        public bool CheckIfThereAreMessages(MessageLevel messageLevel)
        {
            return Messages.Any(m => m.MessageLevel == messageLevel);
        }
    }
}
