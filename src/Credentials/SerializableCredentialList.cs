using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Core.Models.Credentials
{
	/// <summary>
	/// Serializable list of credentials.
	/// </summary>
	[Serializable]
	[DataContract(Name = "SerializableCredentialList", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class SerializableCredentialList : IList<Credential>
	{
		/// <summary>
		/// Internal DiscoveryPluginItems that contains List of the credentials.
		/// </summary>
		[DataMember]
		private DiscoveryPluginItems<Credential> credentials;
		
		/// <summary>
		/// Default parameterless constructor
		/// </summary>
		public SerializableCredentialList()
		{
			// Every member forwards to this inner collection, so ordering, equality and read-only
			// behaviour are whatever DiscoveryPluginItems provides. The field is a DataMember, so
			// the DataContract serializer fills it from the stored data rather than through this
			// constructor.
			credentials = new DiscoveryPluginItems<Credential>();
		}

        /// <summary>
		/// Initializes a new instance of the <see cref="T:System.Collections.Generic.List`1"/> class that contains elements copied from the specified collection and has sufficient capacity to accommodate the number of elements copied.
		/// </summary>
        /// <param name="source">The collection whose elements are copied to the new list.</param><exception cref="T:System.ArgumentNullException"><paramref name="source"/> is null.</exception>
		public SerializableCredentialList(IEnumerable<Credential> source)
		{
			// The null check comes before any allocation. An empty source is allowed and gives an
			// empty list.
			if (source == null)
				throw new ArgumentNullException("source");

			credentials = new DiscoveryPluginItems<Credential>();
			// The source is enumerated once and its reference is not kept, so later changes to the
			// source never reach this list. Items keep the source order, and duplicates are added
			// as given.
			foreach (var credential in source)
			{
				credentials.Add(credential);	
			}

		}

        /// <summary>
		/// Performs the specified action on each element of the <see cref="T:System.Collections.Generic.List`1"/>.
		/// </summary>
        /// <param name="action">The <see cref="T:System.Action`1"/> delegate to perform on each element of the <see cref="T:System.Collections.Generic.List`1"/>.</param><exception cref="T:System.ArgumentNullException"><paramref name="action"/> is null.</exception>
		public void ForEach(Action<Credential> action)
		{
			// The action runs on the inner items in list order.
			credentials.ForEach(action);
		}

		/// <summary>
		/// Removes the all the elements that match the conditions defined by the specified predicate.
		/// </summary>
		/// <returns>
		/// The number of elements removed from the <see cref="T:System.Collections.Generic.List`1"/>.
		/// </returns>
		/// <param name="match">The <see cref="T:System.Predicate`1"/> delegate that defines the conditions of the elements to remove.</param><exception cref="T:System.ArgumentNullException"><paramref name="match"/> is null.</exception>
		public int RemoveAll(Predicate<Credential> match)
		{
			// The returned count lets callers tell whether anything matched. Zero means the list
			// is unchanged.
			return credentials.RemoveAll(match);
		}

		/// <summary>
		/// Determines the index of a specific item in the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.
		/// </summary>
		/// <returns>
		/// The index of <paramref name="item"/> if found in the list; otherwise, -1.
		/// </returns>
		/// <param name="item">The object to locate in the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.</param>
		public int IndexOf(Credential item)
		{
			// Matching uses the inner collection's equality for Credential, not a comparison
			// defined here.
			return credentials.IndexOf(item);
		}

		/// <summary>
		/// Inserts an item to the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param><param name="item">The object to insert into the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.</param><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.</exception><exception cref="T:System.NotSupportedException">The <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/> is read-only.</exception>
		public void Insert(int index, Credential item)
		{
			// Valid indexes run from 0 to Count inclusive. Inserting at Count appends.
			credentials.Insert(index, item);
		}

		/// <summary>
		/// Removes the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/> item at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.</param><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.</exception><exception cref="T:System.NotSupportedException">The <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/> is read-only.</exception>
		public void RemoveAt(int index)
		{
			// Valid indexes run from 0 to Count - 1, and later items shift down by one.
			credentials.RemoveAt(index);
		}

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <returns>
		/// The element at the specified index.
		/// </returns>
		/// <param name="index">The zero-based index of the element to get or set.</param><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.</exception><exception cref="T:System.NotSupportedException">The property is set and the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/> is read-only.</exception>
		public Credential this[int index]
		{
		    // Only indexes 0 to Count - 1 are valid for both get and set.
		    get { return credentials[index]; }
		    // Replaces the element in place; Count does not change.
		    set { credentials[index] = value; }
		}

		/// <summary>
		/// Adds an item to the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.
		/// </summary>
		/// <param name="item">The object to add to the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.</param><exception cref="T:System.NotSupportedException">The <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/> is read-only.</exception>
		public void Add(Credential item)
		{
			// Appends at the end. No duplicate check happens here.
			credentials.Add(item);
		}

		/// <summary>
		/// Removes all items from the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.
		/// </summary>
		/// <exception cref="T:System.NotSupportedException">The <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/> is read-only. </exception>
		public void Clear()
		{
			// Empties the inner collection but keeps the instance, so references held elsewhere
			// see an empty list.
			credentials.Clear();
		}

		/// <summary>
		/// Determines whether the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/> contains a specific value.
		/// </summary>
		/// <returns>
		/// true if <paramref name="item"/> is found in the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>; otherwise, false.
		/// </returns>
		/// <param name="item">The object to locate in the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.</param>
		public bool Contains(Credential item)
		{
			// Uses the same equality as IndexOf and Remove.
			return credentials.Contains(item);
		}

		/// <summary>
		/// Copies to.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="arrayIndex">Index of the array.</param>
		public void CopyTo(Credential[] array, int arrayIndex)
		{
			// The target array needs room for Count items starting at arrayIndex.
			credentials.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets the number of elements actually contained in the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.
		/// </summary>
		/// <returns>
		/// The number of elements actually contained in the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.
		/// </returns>
		public int Count
		{
			// Read live from the inner collection, so it reflects every Add and Remove at once.
			get { return credentials.Count; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/> is read-only.
		/// </summary>
		/// <returns>
		/// true if the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/> is read-only; otherwise, false.
		/// </returns>
		public bool IsReadOnly
		{
			// Reported by the inner collection, not fixed by this class.
			get { return credentials.IsReadOnly; }
		}

		/// <summary>
		/// Removes the first occurrence of a specific object
		/// from the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.
		/// </summary>
		/// <returns>
		/// true if <paramref name="item"/> was successfully removed from the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>;
		/// otherwise, false. This method also returns false if 
		/// <paramref name="item"/> is not found in the original <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.
		/// </returns>
		/// <param name="item">The object to remove from the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.</param><exception cref="T:System.NotSupportedException">The <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/> is read-only.</exception>
		public bool Remove(Credential item)
		{
			// Only the first match is removed; further duplicates stay in the list.
			return credentials.Remove(item);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<Credential> GetEnumerator()
		{
			// Enumerates the inner collection directly, so changing the list during enumeration
			// follows the inner collection's rules.
			return credentials.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the <see cref="T:ValteMex.Orion.Core.Common.Models.Credentials.SerializableCredentialList"/>.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
		/// </returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
		    // Returns the same enumerator as the generic version, so typed and untyped iteration
		    // see the same order.
		    return credentials.GetEnumerator();
		}
	}
}
