public enum TakeType
{
	gold,
	stone,
	unit,
	rune,
	item,
	hero,
	friendPoint,
}
