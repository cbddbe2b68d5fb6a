/// <summary>
/// Twelve categories, which the example round answers and prints in turn.
/// </summary>
public enum WorkCardType {
	ProtectionEquipment,
	Cleaning,
	BedrockQuality,
	Supporting,
	ElectricalSafety,
	Ventilation,
	AccessRestrictions,
	Roads,
	Equipments,
	Instructions,
	RadioReception,
	Drainage
}
