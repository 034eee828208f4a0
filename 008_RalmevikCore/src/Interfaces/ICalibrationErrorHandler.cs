/*
 * Contract for asking whether a calibration error has already been launched.
 */
namespace Ralmevik.Core.Interfaces
{
	public interface ICalibrationErrorHandler
	{
		bool IsCalibrationErrorLaunched();
	}
}
