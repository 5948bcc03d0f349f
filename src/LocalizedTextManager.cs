/*
 * Builds a key-to-text table from a language resource file when the manager wakes, then answers
 * text lookups from that table. Awake always picks Japanese, so only the Japanese file under
 * Languages is read. GetText and the static GetLocalizedText both read that one table.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class LocalizedTextManager : AbstractManager<LocalizedTextManager> {
  /// <summary>
  /// Each entry is a KEY= line paired with a VALUE= line. The prefix is cut off and the rest of the
  /// line is kept as is.
  /// </summary>
  private const string KeyCode   = "KEY=";
  private const string ValueCode = "VALUE=";

  private Hashtable mLocalizedTable;

  #region プロパティ
  #endregion //プロパティ

  #region 関数
  #region 初期化
  protected void Awake(){
    SystemLanguage language = SystemLanguage.Japanese; 

    //テーブルインスタンスを作成する
    mLocalizedTable = new Hashtable();

    //言語をロードする
    LoadLanguage(language);
  }
  #endregion //初期化

  //ロード
  private void LoadLanguage(SystemLanguage aLanguage){
    //ファイル名（パス込み、拡張子抜き）を决める
    string filename = "Languages/" + aLanguage.ToString();

    //テキスト取得
    TextAsset text = Resources.Load(filename, typeof(TextAsset)) as TextAsset;
    // With no file, the table stays empty, so every lookup returns an empty string.
    if (text == null){
      //ロードできなかった場合は最終的にnullが
      //返ってきたりするので注意してください。
      return;
    }

    //テキストファイルの内容から、キーと值を取得して、リストに登録していく
    StringReader reader = new StringReader(text.text);
    string key   = null;
    string value = null;
    string line  = null;
    int keyCodeLength   = KeyCode.Length;
    int valueCodeLength = ValueCode.Length;

    while ((line = reader.ReadLine()) != null) {
      if (line.StartsWith(KeyCode)) {
        //キー完成
        key = line.Substring(keyCodeLength, line.Length - keyCodeLength);
      } else if (line.StartsWith(ValueCode)) {
        // For example, KEY=TITLE followed by VALUE=A<br>B stores TITLE as A, a line break, then B.
        value = line.Substring(valueCodeLength, line.Length - valueCodeLength);
        //改行の置換
        value = value.Replace(@"<br>", "\n");
      }

      //まだ、登録されていないなら、登録する
      if (key != null && value != null) {
        // If a key repeats, the first value stays and later ones are dropped.
        if (!mLocalizedTable.ContainsKey(key)) {
          mLocalizedTable.Add(key, value);
        }

        //次のために初期化する
        value = null;
        key   = null;
      }
    }

    reader.Close();

    //リソースマネージャにアクセスできないので。。
    Resources.UnloadAsset(text);
  }

  //ローカライズされたテキストを取得する
  public string GetText(string key) {
    if (mLocalizedTable.ContainsKey(key)) {
      return (string)mLocalizedTable[key];
    }
    return string.Empty;
  }

  public static string GetLocalizedText(string key) {
    return GetInstance().GetText(key);
  }
  #endregion //関数
}
