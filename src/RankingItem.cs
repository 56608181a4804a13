/// <summary>
/// One row of the server's answer: the rank, the player's name and points.
/// </summary>
public class RankingItem
{
	public long posicao;
	public string nome;
	public int pontos;

	public RankingItem(long posicao, string nome, int pontos)
	{
		this.posicao = posicao;
		this.nome = nome;
		this.pontos = pontos;
	}
}
