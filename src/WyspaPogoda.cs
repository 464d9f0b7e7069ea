public enum WyspaPogoda
{
	Burzowa,
	Deszczowa,
	Pochmurna,
	Sloneczna,
	Promien
}
