/*
 * Holds one ranking row: position, name and points, as filled by its constructor.
 */
using UnityEngine;

public class RankingPlayer
{
	public long position;
	public string name;
	public int points;
	
	public RankingPlayer(long position, string name, int points)
	{
		this.position = position;
		this.name = name;
		this.points = points;
	}
}
