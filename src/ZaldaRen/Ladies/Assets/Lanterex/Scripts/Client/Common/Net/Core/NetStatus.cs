/// <summary>
/// Four network states numbered 0 to 3: idle, busy, error and halt.
/// </summary>
public enum ENetStatus {
	ENS_IDLE  = 0,
	ENS_BUSY  = 1,
	ENS_ERROR = 2,
	ENS_HALT  = 3,	
}
