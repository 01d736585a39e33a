/*
 * Snapshot of the three board settings, passed between ELLAVEXSettings, ELLAVEXState and the
 * settings page.
 */
namespace Lorlatra.ELLAVEX.Models
{
	public class SettingsModel
	{
		public byte Sensitivity { get; set; }

		public ushort Address { get; set; }

		public byte Output { get; set; }
	}
}
