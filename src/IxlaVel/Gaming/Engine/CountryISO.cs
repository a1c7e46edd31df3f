namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Ways of naming a country.
	/// </summary>
	public enum CountryISO
	{
		/// <summary>
		/// English country name, e.g. "India".
		/// </summary>
		ISO3166_1 = 0,

		/// <summary>
		/// Two-letter country code, e.g. "IN".
		/// </summary>
		ISO3166_2 = 1
	}
}
