/*
 * Runs as a coroutine that reads the device's location once, sends the coordinates to a
 * reverse-geocoding web service that answers in XML, and stores the country's short code and long
 * name in the static CountryData. CountryData is replaced with empty strings at the start of every
 * run, so any early exit leaves both fields empty. These exits are a location timeout or failure,
 * a request error, and a status other than "OK". Start it with StartCoroutine and read CountryData
 * only after it completes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using IxlaVel.Gaming.Plugins;
namespace IxlaVel.Gaming.Engine.Map
{
    public class RegionData
    {
        static float latitude;
        static float longitude;
        public static CountryInfo CountryData; 
	    public static IEnumerator GetCountry()
        {
            CountryData = new CountryInfo();
            CountryData.CountryCode = string.Empty;
            CountryData.CountryName = string.Empty;
            Input.location.Start();
            // The service is polled once per second while it initialises, giving up after 20
            // polls, which is about 20 seconds.
            int maximumWait = 20;
            while(Input.location.status==LocationServiceStatus.Initializing && maximumWait>0)
            {
                yield return new WaitForSeconds(1f);
                maximumWait--;
            }
            // A timeout leaves maximumWait at 0, so this exits with the empty defaults.
            if(maximumWait<1 || Input.location.status==LocationServiceStatus.Failed)
            {
                Input.location.Stop();
                yield break;
            }
            latitude = Input.location.lastData.latitude;
	        longitude = Input.location.lastData.longitude;
            Input.location.Stop();
            WWW www = new WWW("https://maps.googleapis.com/maps/api/geocode/xml?latlng="+latitude+","+longitude+"&sensor=true");
            yield return www;
	        if(www.error!=null)
            {
                yield break;
	        }
			Debug.Log(www.text);
	        XmlDocument reverseGeocodeResult = new XmlDocument();
	        reverseGeocodeResult.XmlResolver = null;
	        reverseGeocodeResult.LoadXml(www.text);
	        // The text of the first status element decides whether any country data is read.
	        string status = reverseGeocodeResult.GetElementsByTagName("status").Item(0).ChildNodes.Item(0).Value;
            if(status!="OK")
            {
                yield break;
            }
	        // The XPath picks the address component whose type element is "country". The short
	        // name is the country code and the long name is the full country name.
	        CountryData.CountryCode = GetDataFromXML.RetriveFromXML(reverseGeocodeResult, @"GeocodeResponse/result/address_component[type='country']/short_name");
	        Hashtable countryCodeTable = new Hashtable();
	        countryCodeTable["Country Code"] = CountryData.CountryCode;
	        CountryData.CountryName = GetDataFromXML.RetriveFromXML(reverseGeocodeResult, @"GeocodeResponse/result/address_component[type='country']/long_name");
	        Hashtable countryNameTable = new Hashtable();
	        countryNameTable["Country Name"] = CountryData.CountryName;
        }
    }
}
