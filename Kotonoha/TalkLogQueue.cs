/*
 * TalkQueue wraps a public ArrayList created in its constructor, appends entries through Add and
 * reports their number through Count. ElraRoResLogDataItem is a record of public fields with no
 * behavior; each string starts null and each int starts at 0 until it is assigned.
 */
using System.Collections;

using System.Runtime.Serialization.Json;

namespace Kotonoha
{
    /// <summary>
    /// トークログ
    /// </summary>
    public class TalkQueue
    {
        //******************************************
        // 初期化
        //******************************************
        public TalkQueue()
        {
            // Created here so that Add and Count work at once; since list is public, reassigning
            // it changes what both of them act on.
            this.list = new ArrayList();
        }
        
        //******************************************
        // メンバー変数
        //******************************************
        /// <summary>
        /// 発言リスト
        /// </summary>
        public ArrayList list;

        //******************************************
        // Add
        //******************************************
        public void Add(object log)
        {
            // Accepts any object, including null and entries already present, and appends it at
            // the end.
            list.Add(log);
        }

        //******************************************
        // Count
        //******************************************
        public int Count
        {
            get
            {
                return list.Count;
            }
        }
    }

    //#############################################################################
    // クラス：ElraRoResLogDataItem
    // elraro.dbに保存するログデータの定義
    //#############################################################################
    public class ElraRoResLogDataItem
    {

        public string logstr;
        public int logstrlen;
        public string shiporg;
        public string shipnm;
        public int shipID;
        public int havesonID;
        public int DestinationUserID;
        public string name;
        public int SendorRes;
        public int logAge;
        public string logTime;
        public int logNo;
        public int UseLetter;
        public int UserdID;
        public string madeTimeDate;
        public string imgURL;
        public int ZIPdata;

        public int BooleanMaster;
        public string file_buff;
        public int resetflag;
        public int ShowFlag;
        public string UDNetTime;
        public string UDFileName;
        public int UDDirKBN;
        public int UDFileDate;
        public string strutcTime;
    }


}
