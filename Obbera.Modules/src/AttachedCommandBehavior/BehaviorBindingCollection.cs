/*
 * Collects BehaviorBinding items in a FreezableCollection, with Owner as a settable
 * DependencyObject reference.
 */
using System.Windows;

namespace Obbera.Modules.AttachedCommandBehavior
{
    public class BehaviorBindingCollection : FreezableCollection<BehaviorBinding>
    {
        public DependencyObject Owner { get; set; }
    }
}
