/// <summary>
/// Lazily created, single shared record of which of the three endings have been reached, kept for
/// the whole run.
/// </summary>
public class GameController
{
    public int ends;

    public bool end1;
    public bool end2;
    public bool end3;

    private static GameController _instance;


    private GameController() {
    }

    public static GameController Instance()
    {
        if (_instance == null)
        {
            _instance = new GameController();
        }

        return _instance;
    }

    /// <summary>
    /// Recounts from the flags on each call, so repeated calls do not accumulate.
    /// </summary>
    public int getEnds()
    {
        this.ends = 0;
        if (end1) ends++;
        if (end2) ends++;
        if (end3) ends++;
        return ends;
    }
}
