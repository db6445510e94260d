/*
 * Holds a URL that begins with one of UrlRouter.serverList's prefixes and converts implicitly to
 * and from string. switchServer finds the index of the current prefix and moves to the next one,
 * wrapping to 0 after the last. It then rebuilds the URL as the new prefix plus the old remainder,
 * so with two servers the URL alternates between them.
 */
using System.Collections.Generic;

public class URLClass {

  string string_url;
  public URLClass(string value) {
    string_url = value;
  }

  public static implicit operator string(URLClass url) {
    return url.string_url;
  }

  public static implicit operator URLClass(string s) {
    return new URLClass(s);
  }

  List<string> serverList {
    get {
      return UrlRouter.serverList;
    }
  }

  public void switchServer() {

    int number = getNumberOfServer();
    number++;
    if (number >= serverList.Count) {
      number = 0;
    }
    string_url = serverList[number] + urlWithoutServer;
  }

  public int getNumberOfServer() {
    int number = -1;
    for (int i = 0; i < serverList.Count; i++) {
      // IndexOf returning 0 means the URL starts with that server. The first match in list order
      // wins, so an earlier, shorter prefix takes precedence over a longer one.
      if (string_url.IndexOf(serverList[i]) == 0) {
        number = i;
        break;
      }
    }
    if (number == -1) {
      Dbg.logErr("URLClass.getNumberOfServer()   Server in Url not found");
    }
    return number;
  }

  public string urlWithoutServer {
    get {
      int number = getNumberOfServer();
      return string_url.Substring(serverList[number].Length);
    }
  }

  public override string ToString() {
    return string_url;
  }

}
