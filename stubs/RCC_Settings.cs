// Stand-in for the settings of the car-controller asset that drives the forklift: it holds the one
// setting that src/ writes. The forklift's own driving belongs to that asset and is not rebuilt.
public class RCC_Settings
{
	public static RCC_Settings instance = new RCC_Settings();

	public bool useAccelerometerForSteering;
}
