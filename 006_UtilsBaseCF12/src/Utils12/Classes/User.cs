namespace Utils12.Classes
{
    ///<summary> "Tabela de Usuarios." </summary>
    public class User
    {
	#region ATRIBUTOS
	/// <summary>
	/// Id is a double matching the NUMBER column. Code and Nome hold at most 20 and 40 bytes in
	/// that table.
	/// </summary>
	private double id; //Campo NUMBER
	private string code; //Campo VARCHAR2(20 BYTE)
	private string nome; //Campo VARCHAR2(40 BYTE)

	public double Id
	{
		get{return id;}
		set{id = value;}
	}

	public string Code
	{
		get{return code;}
		set{code = value;}
	}

	public string Nome
	{
		get{return nome;}
		set{nome = value;}
	}
	#endregion
    }
}
