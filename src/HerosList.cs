using System.Collections.Generic;

/// <summary>One battle frame as NetClassData parses it; heros are keyed by entity id.</summary>
public class HerosList
{
    public SocketCodeData codeData = new SocketCodeData();
    public SocketRoomData room = new SocketRoomData();
    public Dictionary<long, SocketHeroData> heros = new Dictionary<long, SocketHeroData>();
    public List<SocketObjData> objs = new List<SocketObjData>();
    public List<Spike> spikes = new List<Spike>();
    public List<CircularSaw> circularSaws = new List<CircularSaw>();
    public List<ToxicSmog> toxicSmogs = new List<ToxicSmog>();
    public List<KillBroadCast> killBroadCasts = new List<KillBroadCast>();
}
