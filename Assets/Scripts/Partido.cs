using System;

[Serializable]
public class Partido
{
	// Indexes in the team list; -1 while the pairing is not decided.
	public int equipo1 = -1;
	public int equipo2 = -1;
	public int jugado;
	public int goles1;
	public int goles2;
	public int ganador_penaltis;
}
