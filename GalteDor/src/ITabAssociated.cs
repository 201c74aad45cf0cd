namespace GalteDor {
	/// <summary>
	/// Interface definition for constituent controls of ObberaTabControl. 
	/// </summary>
	public interface ITabAssociated {
		/// <summary>
		/// A reference to <see cref="ObberaTabItem">ObberaTabItem</see> object (container) for which these members are able to communicate inbound and outbound.
		/// </summary>
		ObberaTabItem ObberaTabItem { get; set; }
		/// <summary>
		/// This property should be considered write-only.
		/// </summary>
		int SelectedIndex { set; }
	}
}
