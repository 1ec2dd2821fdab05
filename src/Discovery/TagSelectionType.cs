using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.Discovery
{
    /// <summary>
    /// Provides information about tag selection type
    /// </summary>
	[Serializable]
	public class TagSelectionType : ISelectionType
	{
		/// <summary>
		/// Creates a new instance
		/// </summary>
		/// <param name="displayName">display name</param>
		/// <param name="typeName">type name</param>
		/// <param name="order">order</param>
		public TagSelectionType(string displayName, string typeName, uint order)
		{
			// Null and empty are rejected separately, so a caller gets ArgumentNullException or
			// ArgumentException. Whitespace-only strings pass.
			if (displayName == null) throw new ArgumentNullException("displayName");
			if (displayName == String.Empty) throw new ArgumentException("displayName is empty");
			if (typeName == null) throw new ArgumentNullException("typeName");
			if (typeName == String.Empty) throw new ArgumentException("typeName is empty");

			// Only construction is checked. DisplayName has a public setter and can later be set
			// to null or empty, while TypeName cannot change from outside.
			DisplayName = displayName;
			TypeName = typeName;
			Order = order;
			// Select is the default; the four-argument constructor runs this one first and then
			// overrides it.
			ActionType = SelectActionType.Select;
		}

		/// <summary>
		/// Creates a new instance
		/// </summary>
		/// <param name="displayName">display name</param>
		/// <param name="typeName">type name</param>
		/// <param name="order">order</param>
		/// <param name="actionType">type of selection action</param>
		public TagSelectionType(string displayName, string typeName, uint order, SelectActionType actionType)
			: this(displayName, typeName, order)
		{
			ActionType = actionType;
		}


		/// <summary>
		/// Gets or sets the display name.
		/// </summary>
		/// <value>The display name.</value>
		[DataMember]
		public string DisplayName { get; set; }

		/// <summary>
		/// Gets or sets the order.
		/// </summary>
		/// <value>The order.</value>
		[DataMember]
		public uint Order { get; set; }

		/// <summary>
		/// Gets the type name.
		/// </summary>
		/// <value>The type name.</value>
		[DataMember]
		public string TypeName { get; private set; }

		/// <summary>
		/// Gets or sets the action type.
		/// </summary>
		/// <value>The action type.</value>
		[DataMember]
		public SelectActionType ActionType { get; set; }

		/// <summary>
		/// Predefined value when any tag can be selected
		/// </summary>
		public const string AnyTag = "ANY";
	}
}
