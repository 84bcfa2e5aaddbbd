/*
 * A round holding n matches, each created undecided so that none is null.
 */
using System;

[Serializable]
public class Fase
{
	public Partido[] partidos;

	public Fase(int n)
	{
		partidos = new Partido[n];
		for (int i = 0; i < n; i++) partidos[i] = new Partido();
	}
}
