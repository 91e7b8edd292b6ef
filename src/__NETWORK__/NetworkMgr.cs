/*
 * Sends queued JSON POST requests one at a time from a coroutine that restarts itself. Each
 * response text goes to a named method on a target GameObject through SendMessage, and an empty
 * string stands for an error or a timeout. Awake starts the loop, then queues a version check and
 * a login. The login reply leads either to inserting a new user or to loading the saved one, and
 * both paths end by starting the loading coroutine. Other callers queue profile updates and
 * ranking queries the same way. Constant.Instance holds the player state that requests serialize
 * and responses fill.
 */
#region Header

using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using UnityEngine;

using SimpleJSON;

#endregion Header

public class NetworkMgr : MonoBehaviour
{
  /// <summary>
  /// Pending requests; Post always sends the head, index 0, and a new request replaces any queued
  /// one with the same callback name.
  /// </summary>
  List<Data> _DataList = new List<Data>();
  /// <summary>
  /// Seconds one request may run before TimeOut abandons it.
  /// </summary>
  float _TimeOut = 10;

  /// <summary>
  /// User index from the login reply; -1 until login succeeds, and sent as I_IDX in every user and
  /// ranking request.
  /// </summary>
  public double _Idx = -1;

  void Awake()
  {
    // Keeps the queue and the running Post loop alive across scene loads.
    DontDestroyOnLoad(gameObject);

    // Post is started by name so that TimeOut can stop and restart it with StopCoroutine("Post").
    // Its first pass finds the queue empty, so the requests below are sent in the order queued,
    // version check before login.
    StartCoroutine("Post");

    VerCheck();

    // Must run before Login so that Type and ID are stored when Login reads them.
    LoginCheck();

    Login();
  }

  /// <summary>
  /// Matching is by callback name only, so two different objects that use the same method name
  /// replace each other's requests. If the replaced entry is already in flight, Post still delivers
  /// its response; its later removal finds nothing to remove.
  /// </summary>
  void AddDatatList(Data _Data)
  {
    for (int i = 0; i < _DataList.Count; i++)
    {
      if (_DataList[i]._OnFinished == _Data._OnFinished)
      {
        RemoveDataList(_DataList[i]);
      }
    }

    _DataList.Add(_Data);
  }

  void RemoveDataList(Data _Data)
  {
    _DataList.Remove(_Data);
  }

  /// <summary>
  /// One pass sends the head request, waits for it, delivers the result, drops it from the queue,
  /// then starts a fresh pass. With an empty queue a pass just waits one frame.
  /// </summary>
  IEnumerator Post()
  {
    if (_DataList.Count > 0)
    {
      Data _Data = _DataList[0];

      var _Action = _Data._Action;

      var e = Encoding.UTF8;
      // The body is the UTF-8 bytes of the JSON, and Content-Length counts bytes, not characters,
      // so a non-ASCII nickname gives more bytes than characters.
      byte[] bytes = e.GetBytes(_Action);

      var postHeader = new Dictionary<string, string>();

      postHeader.Add("Content-Type", "application/json");
      postHeader.Add("Content-Length", bytes.Length.ToString());
      // The address is KeyManager's base plus a relative script path such as "Login.php"; giving
      // WWW a body makes it a POST.
      var www = new WWW(KeyManager.Instance.GetNetwork() + _Data._Url, bytes, postHeader);

      // Started by name so that the matching StopCoroutine("TimeOut") below can cancel it once the
      // request finishes.
      StartCoroutine("TimeOut", _Data);

      // Checks once per frame; if the request never completes, only TimeOut ends this wait.
      do
      {
        yield return null;
      } while (!www.isDone);

      // Cancels the pending timeout so it cannot fire later against this finished request.
      StopCoroutine("TimeOut");

      if (www.error == null)
      {
        // A destroyed or null target simply gets no callback; the request is still removed.
        if (_Data._GameObj != null)
        {
          _Data._GameObj.SendMessage(_Data._OnFinished, www.text);
        }

        RemoveDataList(_Data);
      }
      else
      {
        if (_Data._GameObj != null)
        {
          // Errors deliver an empty string, the same signal TimeOut sends, so every receiver
          // treats "" as failure.
          _Data._GameObj.SendMessage(_Data._OnFinished, string.Empty);
        }

        RemoveDataList(_Data);
      }

      www.Dispose();
    }

    // Waiting a frame and then starting a new Post, instead of looping here, lets TimeOut stop the
    // current pass and restart cleanly.
    yield return null;

    StartCoroutine("Post");
  }

  /// <summary>
  /// Fires only if still running after _TimeOut seconds. It then stops the waiting Post pass,
  /// reports an empty string to the target, removes the request and restarts Post for the next
  /// entry.
  /// </summary>
  IEnumerator TimeOut(Data _Data)
  {
    yield return new WaitForSeconds(_TimeOut);

    Debug.Log("Time Out!!");

    StopCoroutine("Post");

    if (_Data._GameObj != null)
    {
      _Data._GameObj.SendMessage(_Data._OnFinished, string.Empty);
    }

    RemoveDataList(_Data);

    StartCoroutine("Post");
  }

  void VerCheck()
  {
    Hashtable data = new Hashtable();
    {
      data["Ver"] = Constant.Instance.Version;
    }
    string _Action = MiniJSON.jsonEncode(data);
    // The reply is routed back to this object's VerCheckReceive.
    Data _Data     = new Data("Version.php", _Action, gameObject, "VerCheckReceive");

    AddDatatList(_Data);
  }

  /// <summary>
  /// Sets isNewVersion true only when the server's Ver is greater than the local one: local 12 and
  /// server 13 gives true, and 13 against 13 gives false. An empty reply leaves the flag unchanged.
  /// </summary>
  public void VerCheckReceive(string _Receive)
  {
    if(_Receive != string.Empty)
    {
      var obj = JSON.Parse(_Receive);

      if (obj != null)
      {
        if (Constant.Instance.Version >= int.Parse(obj["Ver"]))
        {
          Constant.Instance.isNewVersion = false;
        }
        else
        {
          Constant.Instance.isNewVersion = true;
        }
      }
    }
  }


  /// <summary>
  /// Only on the first run, when Type is not yet stored, saves this device's identifier as ID with
  /// Type "UUID"; later runs keep whatever is stored.
  /// </summary>
  void LoginCheck()
  {
    if (!PlayerPrefs.HasKey("Type"))
    {
      PlayerPrefs.SetString("Type", "UUID");
      PlayerPrefs.SetString("ID", SystemInfo.deviceUniqueIdentifier);
    }
  }

  /// <summary>
  /// Type and ID are the stored credentials, while UUID is always the current device identifier.
  /// </summary>
  public void Login()
  {
    Hashtable data = new Hashtable();
    {
      data["Type"]  = PlayerPrefs.GetString("Type");
      data["ID"]    = PlayerPrefs.GetString("ID");
      data["UUID"]  = SystemInfo.deviceUniqueIdentifier;
    }
    string _Action = MiniJSON.jsonEncode(data);
    Data _Data     = new Data("Login.php", _Action, gameObject, "LoginReceive");

    AddDatatList(_Data);
  }

  /// <summary>
  /// An empty reply starts loading without user data. Otherwise the reply stores IDX and calls
  /// LoadForDecrypt, then inserts a new user or selects an existing one.
  /// </summary>
  void LoginReceive(string _Receive)
  {
    if(_Receive != string.Empty)
    {
      var obj = JSON.Parse(_Receive);

      if (obj != null)
      {
        _Idx = double.Parse(obj["IDX"]);

        TableMgr.LoadForDecrypt(true);

        if (bool.Parse(obj["NewUser"]))
        {
          // New users whose server Date is on or before the fixed cutoff get UdateUserAir(3, true)
          // plus 210000 M and 100 gold. This happens before InsertUser so that the bonus is part
          // of the inserted row.
          if (DateTime.Parse(obj["Date"]) <= DateTime.Parse("2017-03-05 23:59:59"))
          {
            Constant.Instance.UdateUserAir(3, true);

            Constant.Instance.userM.Self += 210000;
            Constant.Instance.userGold.Self += 100;
          }

          InsertUser();
        }
        else
        {
          SelectUser();
        }
      }
    }
    else
    {
      StartCoroutine(TagMgr.LoadingMgr.Load());
    }
  }

  /// <summary>
  /// Sends the whole local profile as the new row for _Idx. Int arrays are joined with "|", so
  /// items {3,0,5} become "3|0|5"; byte arrays are converted through TableMgr.ByteArrayToString.
  /// </summary>
  void InsertUser()
  {
    Hashtable data = new Hashtable();
    {
      data["I_IDX"]   = _Idx;
      data["NICK"]    = Constant.Instance.userNick;
      data["BP"]      = Constant.Instance.userBP.Self;
      data["U_GROUP"] = Constant.Instance.userGroup;
      data["M"]       = Constant.Instance.userM.Self;
      data["GOLD"]    = Constant.Instance.userGold.Self;

      data["AIR"]     = Constant.Instance.userAirplaneIdx;
      data["UP"]      = Constant.Instance.userUp;
      data["LAN"]     = Constant.Instance.userLan;
      data["AD"]      = Constant.Instance.userFreeAD;
      data["GOLDCS"]  = Constant.Instance.userGlodCS;
      data["MAXUP"]   = Constant.Instance.userMaxUp;

      data["UPINFO"]  = TableMgr.ByteArrayToString(Constant.Instance.data);

      data["ITEM"]      = string.Join("|", Constant.Instance.userItems.Select(p => p.ToString()).ToArray());
      data["QUESTLV"]   = string.Join("|", Constant.Instance.questLV.Select(p => p.ToString()).ToArray());
      data["QUESTNOW"]  = string.Join("|", Constant.Instance.questNow.Select(p => p.ToString()).ToArray());

      data["SAVE1"] = TableMgr.ByteArrayToString(Constant.Instance.saveData1);
      data["SAVE2"] = TableMgr.ByteArrayToString(Constant.Instance.saveData2);
    }
    string _Action = MiniJSON.jsonEncode(data);
    Data _Data     = new Data("User/Insert.php", _Action, gameObject, "InsertUserReceive");

    AddDatatList(_Data);
  }

  /// <summary>
  /// The Result is not acted on; loading starts whatever the reply says.
  /// </summary>
  void InsertUserReceive(string _Receive)
  {
    var obj = JSON.Parse(_Receive);

    if (obj != null)
    {
      switch (obj["Result"])
      {
        case "OK":
          break;
        case "NO":
          break;
        default: break;
      }
    }

    StartCoroutine(TagMgr.LoadingMgr.Load());
  }

  void SelectUser()
  {
    Hashtable data = new Hashtable();
    {
      data["I_IDX"] = _Idx;
    }
    string _Action = MiniJSON.jsonEncode(data);
    Data _Data     = new Data("User/Select.php", _Action, gameObject, "SelectUserReceive");

    AddDatatList(_Data);
  }

  /// <summary>
  /// Only a Result of "OK" overwrites local state from the reply; any other reply keeps local
  /// values. Loading starts in every case.
  /// </summary>
  void SelectUserReceive(string _Receive)
  {
    var obj = JSON.Parse(_Receive);

    if (obj != null)
    {
      switch (obj["Result"])
      {
        case "OK":

          Constant.Instance.userNick = obj["NICK"];
          Constant.Instance.userBP.Self = int.Parse(obj["BP"]);
          Constant.Instance.userGroup = int.Parse(obj["GROUP"]);

          Constant.Instance.userM.Self = int.Parse(obj["M"]);
          Constant.Instance.userGold.Self = int.Parse(obj["GOLD"]);

          Constant.Instance.userAirplaneIdx = obj["AIR"];
          Constant.Instance.userUp = obj["UP"];
          Constant.Instance.userLan = obj["LAN"];
          Constant.Instance.userFreeAD = int.Parse(obj["AD"]);
          Constant.Instance.userGlodCS = int.Parse(obj["GOLDCS"]);
          Constant.Instance.userItemCSNum = obj["ITEMCSNUM"];
          Constant.Instance.userItemCS = obj["ITEMCS"];
          Constant.Instance.userFighterCS = obj["FIGHTERCS"];
          Constant.Instance.userMaxUp = obj["MAXUP"];
          Constant.Instance.data = TableMgr.StringToByteArray(obj["UPINFO"]);

          // Reply lists are copied by index into the existing local arrays, so those arrays must
          // be at least as long as the lists; extra local entries keep their old values.
          for (int i = 0; i < obj["ITEM"].Count; i++)
          {
            Constant.Instance.userItems[i] = int.Parse(obj["ITEM"][i]);
          }

          for (int i = 0; i < obj["QUESTLV"].Count; i++)
          {
            Constant.Instance.questLV[i] = int.Parse(obj["QUESTLV"][i]);
          }

          for (int i = 0; i < obj["QUESTNOW"].Count; i++)
          {
            Constant.Instance.questNow[i] = int.Parse(obj["QUESTNOW"][i]);
          }

          Constant.Instance.saveData1 = TableMgr.StringToByteArray(obj["SAVE1"]);
          Constant.Instance.saveData2 = TableMgr.StringToByteArray(obj["SAVE2"]);

          // Kill and destruction counters live as static fields on NPCMgr, not on Constant.
          NPCMgr.InfantryKilled = long.Parse(obj["INFANTRY"]);
          NPCMgr.AircraftsDestroyed = long.Parse(obj["AIRCRAFTS"]);
          NPCMgr.VehiclesDestroyed = long.Parse(obj["VEHICLES"]);
          NPCMgr.BuildingsDestroyed = long.Parse(obj["BUILDINGS"]);

          break;
        case "NO":
          break;
        default: break;
      }
    }

    StartCoroutine(TagMgr.LoadingMgr.Load());
  }

  /// <summary>
  /// Sends everything InsertUser does plus the version, shop counters and kill counters. The reply
  /// goes to the caller's object and method, and a second call with the same method name replaces
  /// one that is still queued.
  /// </summary>
  public void UpdateUser(GameObject _GameObj, string _OnFinished)
  {
    Hashtable data = new Hashtable();
    {
      data["I_IDX"]       = _Idx;

      data["VER"]         = Constant.Instance.Version;

      data["NICK"]        = Constant.Instance.userNick;
      data["BP"]          = Constant.Instance.userBP.Self;
      data["U_GROUP"]     = Constant.Instance.userGroup;
      data["M"]           = Constant.Instance.userM.Self;
      data["GOLD"]        = Constant.Instance.userGold.Self;

      data["AIR"]         = Constant.Instance.userAirplaneIdx;
      data["UP"]          = Constant.Instance.userUp;
      data["LAN"]         = Constant.Instance.userLan;
      data["AD"]          = Constant.Instance.userFreeAD;
      data["GOLDCS"]      = Constant.Instance.userGlodCS;
      data["ITEMCSNUM"]   = Constant.Instance.userItemCSNum;
      data["ITEMCS"]      = Constant.Instance.userItemCS;
      data["FIGHTERCS"]   = Constant.Instance.userFighterCS;
      data["MAXUP"]       = Constant.Instance.userMaxUp;

      data["UPINFO"]      = TableMgr.ByteArrayToString(Constant.Instance.data);

      data["ITEM"]        = string.Join("|", Constant.Instance.userItems.Select(p => p.ToString()).ToArray());
      data["QUESTLV"]     = string.Join("|", Constant.Instance.questLV.Select(p => p.ToString()).ToArray());
      data["QUESTNOW"]    = string.Join("|", Constant.Instance.questNow.Select(p => p.ToString()).ToArray());

      data["SAVE1"]       = TableMgr.ByteArrayToString(Constant.Instance.saveData1);
      data["SAVE2"]       = TableMgr.ByteArrayToString(Constant.Instance.saveData2);

      data["INFANTRY"]    = NPCMgr.InfantryKilled;
      data["AIRCRAFTS"]   = NPCMgr.AircraftsDestroyed;
      data["VEHICLES"]    = NPCMgr.VehiclesDestroyed;
      data["BUILDINGS"]   = NPCMgr.BuildingsDestroyed;
    }
    string _Action = MiniJSON.jsonEncode(data);
    Data _Data     = new Data("User/Update.php", _Action, _GameObj, _OnFinished);

    AddDatatList(_Data);
  }

  public void UpdateUserRanking(GameObject _GameObj, string _OnFinished)
  {
    Hashtable data = new Hashtable();
    {
      data["I_IDX"]   = _Idx;
      data["NICK"]    = Constant.Instance.userNick;
      data["BP"]      = Constant.Instance.userBP.Self;
      data["LAN"]     = Constant.Instance.userLan;
    }
    string _Action  = MiniJSON.jsonEncode(data);
    // The reply goes to a method named UpdateUserRankingReceive on _GameObj.
    Data _Data      = new Data("Ranking/Update.php", _Action, _GameObj, "UpdateUserRankingReceive");

    AddDatatList(_Data);
  }

  void UpdateUserRankingReceive(string _Receive)
  {
  }

  public void SelectUserRanking()
  {
    Hashtable data = new Hashtable();
    {
      data["I_IDX"] = _Idx;
    }
    string _Action = MiniJSON.jsonEncode(data);
    Data _Data     = new Data("Ranking/SelectAll.php", _Action, gameObject, "SelectUserRankingReceive");

    AddDatatList(_Data);
  }

  /// <summary>
  /// Any parseable reply first clears RankMgr's lists. On "OK" the reply fills the four parallel
  /// lists row by row, so the same index in each list is one ranking row, then SetRank displays
  /// them. The player's own row uses the local nick and BP with the server's MY_RANK.
  /// </summary>
  void SelectUserRankingReceive(string _Receive)
  {
    var obj = JSON.Parse(_Receive);

    if (obj != null)
    {
      RankMgr.Instance.ListClear();

      switch (obj["Result"])
      {
        case "OK":
          TagMgr.RankingCtl.myNickName.text = Constant.Instance.userNick;
          TagMgr.RankingCtl.myRank.text = obj["MY_RANK"];
          TagMgr.RankingCtl.myScore.text = Constant.Instance.userBP.Self.ToString();

          for (int i = 0; i < obj["Ranking"].Count; i++)
          {
            RankMgr.Instance._Ranking.Add(int.Parse(obj["Ranking"][i]["RANK"]));
            RankMgr.Instance._Lan.Add(obj["Ranking"][i]["LAN"]);
            RankMgr.Instance._Nick.Add(obj["Ranking"][i]["NICK"]);
            RankMgr.Instance._BP.Add(int.Parse(obj["Ranking"][i]["BP"]));
          }

          TagMgr.RankingCtl.SetRank();
          break;
        case "NO":
          break;
        default: break;
      }
    }
  }

  /// <summary>
  /// One queued request: a relative script path, a JSON body, and the object and method name that
  /// receive the response text.
  /// </summary>
  class Data
  {
    public string _Url;
    public string _Action;
    public GameObject _GameObj;
    public string _OnFinished;

    public Data(string _Url, string _Action, GameObject _GameObj, string _OnFinished)
    {
      this._Url = _Url;
      this._Action = _Action;
      this._GameObj = _GameObj;
      this._OnFinished = _OnFinished;
    }
  }
}
