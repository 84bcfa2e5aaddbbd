using System;

[Serializable]
public class Eurocup
{
	// fase runs from 1 (groups) to 4 (final), 5 once the cup is over; fases[fase - 1] holds its matches.
	public static string[] fase_names = new string[] { string.Empty, "Group phase", "Quarter-finals", "Semi-finals", "Final" };

	public int id;
	public int equipo;
	public int fase = 1;
	public int dificultad;
	public int tiempo_partidos;
	public Fase[] fases = new Fase[] { new Fase(24), new Fase(4), new Fase(2), new Fase(1) };
}
