/*
 * Three connection states; DISCONNECTED is zero, so an unset field reads as DISCONNECTED.
 */
namespace Assets.Scripts.Model.XiTo {

	public enum ConnectionStatus {

		DISCONNECTED = 0,
		CONNECTED = 1,
		LEAVING = 2
	}
}
