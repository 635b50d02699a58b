public struct MissionMoveTo {
	/// <summary>
	/// In a default instance this is 0, which looks the same as an assigned index of 0.
	/// </summary>
	public int nPosIndex; // 订单pos
	public MissionPoint missionData; // 订单数据
};
