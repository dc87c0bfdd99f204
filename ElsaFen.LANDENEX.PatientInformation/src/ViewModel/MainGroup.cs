/*
 * Holds the state of one main-group node in a group tree: selection, expansion, focusability, an
 * internal name, a display name and its sub-groups. Each property setter hands its backing field,
 * new value and a lambda naming the property to SetProperty.
 */
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
	/// <summary>
	///     This is the main group shown in the group tree
	/// </summary>
	public class MainGroup : NotifyPropertyChangedBase
	{
		#region Properties, Indexers

		public bool IsFocusable
		{
			get
			{
				return isFocusable;
			}
			set
			{
				SetProperty(ref isFocusable, value, () => IsFocusable);
			}
		}

		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				SetProperty(ref isSelected, value, () => IsSelected);
			}
		}

		public bool IsExpanded
		{
			get
			{
				return isExpanded;
			}
			set
			{
				SetProperty(ref isExpanded, value, () => IsExpanded);
			}
		}

		public string MainGroupName
		{
			get
			{
				return mainGroupName;
			}
			set
			{
				SetProperty(ref mainGroupName, value, () => MainGroupName);
			}
		}

		public string MainGroupDisplayName
		{
			get
			{
				return mainGroupDisplayName;
			}
			set
			{
				SetProperty(ref mainGroupDisplayName, value, () => MainGroupDisplayName);
			}
		}

		/// <summary>
		/// Only assigning a new collection goes through SetProperty; adding or removing items in a
		/// plain Collection&lt;T&gt; raises no collection-change notification.
		/// </summary>
		public Collection<SubGroup> SubGroups
		{
			get
			{
				return subGroups;
			}
			set
			{
				SetProperty(ref subGroups, value, () => SubGroups);
			}
		}

		#endregion
		#region Members

		/// <summary>
		/// Fields keep their defaults until set, so a new group starts unselected, collapsed, not
		/// focusable, with null names and null SubGroups.
		/// </summary>
		private bool isSelected;
		private string mainGroupName;
		private string mainGroupDisplayName;
		private Collection<SubGroup> subGroups;
		private bool isExpanded;
		private bool isFocusable;

		#endregion
	}
}
