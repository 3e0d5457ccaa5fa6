/*
 * Player record built from a LitJson object: the id is read directly, and the other fields fall
 * back to defaults when their keys are absent.
 */
using System;
using LitJson;

namespace Fentaza.Framework
{
  public class TTPlayerModel
  {
    public TTPlayerModel () { }

    public TTPlayerModel (JsonData responseData) // parser LitJson
    {
      // Unlike the other fields, _id has no presence check, so the JSON object must contain it.
      ObjectID = (string)responseData ["_id"];
      Name = responseData.Keys.Contains ("name") ? (string)responseData ["name"] : string.Empty;
      Email = responseData.Keys.Contains ("email") ? (string)responseData ["email"] : string.Empty;
      Username = responseData.Keys.Contains ("username") ? (string)responseData ["username"] : string.Empty;
      Gender = responseData.Keys.Contains ("gender") ? (string)responseData ["gender"] : string.Empty;
      // A missing birthday becomes the current time, not a fixed date; a present one is parsed
      // with DateTime.Parse under the current culture.
      Birthday = responseData.Keys.Contains ("birthday") ? DateTime.Parse((string)responseData ["birthday"]) : DateTime.Now;
      Location = responseData.Keys.Contains ("location") ? (string)responseData ["location"] : string.Empty;
      Locale = responseData.Keys.Contains ("locale") ? (string)responseData ["locale"] : string.Empty;
      PhotoURL = responseData.Keys.Contains ("photoURL") ? (string)responseData ["photoURL"] : string.Empty;
    }

    public string ObjectID{ get; set; }

    public string Name{ get; set; }

    public string Email{ get; set; }

    public string Username{ get; set; }

    public string Gender{ get; set; }

    public DateTime Birthday{ get; set; }

    public string Location{ get; set; }

    public string Locale{ get; set; }

    public string PhotoURL{ get; set; }

    /// <summary>
    /// The JSON constructor never sets Status, so it keeps its default unless assigned elsewhere.
    /// </summary>
    public TTStatus Status { get; set; }

    public override string ToString ()
    {
      return string.Format ("[TTPlayerModel: ObjectID={0}, Name={1}, Email={2}, Username={3}, Gender={4}, Birthday={5}, Location={6}, Locale={7}, PhotoURL={8}, Status={9}]", ObjectID, Name, Email, Username, Gender, Birthday, Location, Locale, PhotoURL, Status);
    }
  }
}
