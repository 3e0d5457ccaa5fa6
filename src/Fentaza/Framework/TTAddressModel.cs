/*
 * Holds one postal address read from a JSON object, with value equality, copying and a readable
 * string. The JSON constructor requires _id and sets every other field to an empty string when its
 * key is missing. The parameterless constructor leaves all fields null until they are set, which
 * Clone does for each one.
 */
using System;
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
	public class TTAddressModel
	{
		public TTAddressModel (JsonData responseData)
		{
			// _id is the only required key; if it is absent, the JsonData indexer throws
			// KeyNotFoundException.
			objectID = (string)responseData ["_id"];

			address1 = responseData.Keys.Contains("address1") ? (string)responseData ["address1"] : string.Empty;
			address2 = responseData.Keys.Contains("address2") ? (string)responseData ["address2"] : string.Empty;
			city = responseData.Keys.Contains("city") ? (string)responseData ["city"] : string.Empty;
			state = responseData.Keys.Contains("state") ? (string)responseData ["state"] : string.Empty;
			country = responseData.Keys.Contains("country") ? (string)responseData ["country"] : string.Empty;
			postcode = responseData.Keys.Contains("postcode") ? (string)responseData ["postcode"] : string.Empty;
			phone = responseData.Keys.Contains("phone") ? (string)responseData ["phone"] : string.Empty;

		}

		public TTAddressModel ()
		{
			
		}
		public string objectID {
			get;
			set;
		}
		public string address1 {
			get;
			set;
		}
		public string address2 {
			get;
			set;
		}
		public string city {
			get;
			set;
		}
		public string state {
			get;
			set;
		}
		public string country {
			get;
			set;
		}
		public string postcode {
			get;
			set;
		}
		public string phone {
			get;
			set;
		}
		public override bool Equals (object obj)
		{
			
			// A null argument casts to null and returns false. Fields are compared with string
			// Equals, which is ordinal, so letter case and spacing count.
			TTAddressModel other = (TTAddressModel)obj;
			if (other == null) {
				return false;
			}
			if (objectID.Equals (other.objectID) &&
				address1.Equals (other.address1)
				&& address2.Equals (other.address2)
				&& city.Equals (other.city)
				&& state.Equals (other.state)
				&& country.Equals (other.country)
				&& postcode.Equals (other.postcode)
				&& phone.Equals (other.phone)) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Strings are immutable, so copying the references gives a copy that can be edited without
		/// touching the original.
		/// </summary>
		public TTAddressModel Clone(){

			TTAddressModel cloneObj = new TTAddressModel ();
			cloneObj.objectID = objectID;
			cloneObj.address1 = address1;
			cloneObj.address2 = address2;
			cloneObj.city = city;
			cloneObj.state = state;
			cloneObj.country = country;
			cloneObj.postcode = postcode;
			cloneObj.phone = phone;
			return cloneObj;
		}

		public override string ToString ()
		{
			return string.Format("[TTAddressModel: ObjectID={0}, Address1={1}, Address2={2}, City={3}, State={4}, Country={5}, PostCode={6}, Phone={7}]", objectID, address1, address2, city, state, country, postcode, phone);
		}

		public override int GetHashCode ()
		{
			// Every address gets the same hash, which stays consistent with Equals however the
			// settable fields change.
			return 0;
		}
	}
}
