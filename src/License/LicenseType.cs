/*
 * Lists the license states with fixed numbers, from Demo 0 to Invalid 3.
 */
namespace DigitalDBA.License 
{
	public enum LicenseType
	{
		Demo=0,
		Full=1,
		Uninitialized=2,
		Invalid=3
	}
	
}
