using Bootstrap;

namespace PSTConverterWizard
{
	/// <summary>
	/// The older name of the program's string table; it forwards to StringResources.
	/// </summary>
	public static class StringTable
	{
		public static string Get(int id)
		{
			return StringResources.GetString(id);
		}
	}
}
