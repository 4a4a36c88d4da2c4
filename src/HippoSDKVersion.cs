/// <summary>
/// Reports the SDK version as the fixed string "1.0" through the Number override.
/// </summary>
public class HippoSDKVersion : Version {
	private const string _number = "1.0";
	public override string Number {
		get {
			return _number;
		}
	}
}
