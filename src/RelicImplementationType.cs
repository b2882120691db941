/// <summary>
/// Names each kind of relic effect, grouped by blank lines into assault rewards, troop stats,
/// energy, abilities, production, buildings and later additions. Values are implicit and count up
/// from NONE at zero, ignoring the blank lines, so global_troop_health is 5 and status_effect is
/// 43. Inserting a member shifts every later number.
/// </summary>
public enum RelicImplementationType {
	NONE,
	assault_resources,
	assault_power,
	assault_munitions,
	assault_shards,

	global_troop_health,
	global_troop_damage,
	global_troop_speed,
	specific_troop_health,
	specific_troop_damage,
	specific_troop_speed,

	energy_initial,
	energy_per_defense_building,
	energy_per_support_building,

	ability_duration,
	ability_damage,
	ability_radius,
	ability_damage_bonus,
	ability_speed_bonus,

	resource_production,
	munitions_production,
	power_production,

	global_building_health,
	global_building_damage,
	specific_building_health,
	specific_building_damage,

	mine_damage,
	hero_xp,
	specific_troop_healing,

	specific_troop_damage_reduction,
	global_troop_damage_reduction,

	specific_building_damage_reduction,
	global_building_damage_reduction,

	ability_duration_reduction,
	deploy_energy_reduction,
	ability_cost_reduction,
	ability_damage_reduction,

	fast_unit_dodge,

	beacon_speed,

	hero_damage_reduction,
	hero_bonus_damage,

	specific_troop_lifesteal,
	global_troop_lifesteal,

	status_effect
}
