namespace Utils12.Classes
{
    ///<summary> "Tabela de Versao." </summary>
    public class Versao
    {
	#region ATRIBUTOS
	/// <summary>
	/// Both values are strings of at most 10 bytes, as in the table. Data is not parsed as a date
	/// here.
	/// </summary>
	private string data; //Campo VARCHAR2(10 BYTE)
	private string versao; //Campo VARCHAR2(10 BYTE)

	public string Data
	{
		get{return data;}
		set{data = value;}
	}

	public string Vers
	{
		get{return versao;}
		set{versao = value;}
	}
	#endregion
    }
}
