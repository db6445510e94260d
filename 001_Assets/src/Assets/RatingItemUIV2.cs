/*
 * Renders one row of a rating table: the name with an optional place prefix, arena place, level,
 * rating and rank icon. A row is filled either from a TopPerson or from the viewer's own data, and
 * both paths format the name and then go through draw. draw runs Awake itself when needed, so the
 * text fields are found even if the row is drawn before Unity has woken it. Clicking a row filled
 * from a TopPerson requests that player's info.
 */
using UnityEngine;

public class RatingItemUIV2 : MonoBehaviour, IScrollableGameObject {
  tk2dTextMesh tm_name;
  tk2dTextMesh tm_place;
  tk2dTextMesh tm_level;
  tk2dTextMesh tm_rate;
  RankForRateUI rank_ui;

  TopPerson top_person;

  bool was_awaked;
  void Awake() {
    if (was_awaked) {
      return;
    }

    tm_name = transform.Find("Param_0_Name").GetComponent<tk2dTextMesh>();
    tm_place = transform.Find("Param_1_Place").GetComponent<tk2dTextMesh>();
    tm_level = transform.Find("Param_2_LVL").GetComponent<tk2dTextMesh>();
    tm_rate = transform.Find("Param_3_Rate").GetComponent<tk2dTextMesh>();
    rank_ui = transform.Find("RankForRateUI").GetComponent<RankForRateUI>();

    was_awaked = true;
  }

  void draw(string name, int arena_place, short level, int rate, RateRank rate_rank) {
    if (!was_awaked) {
      Awake();
    }

    tk2dTextMeshExpands.scaledOneLineText(tm_name, name);
    tm_place.text = arena_place.ToString();
    tm_level.text = level.ToString();
    tm_rate.text = rate.ToString();
    rank_ui.init(rate_rank);
  }

  public void drawTopPerson(TopPerson top_person, int place_in_top) {
    this.top_person = top_person;
    string name = top_person.name;
    // A place of 0 or less means no prefix; place 5 turns "Name" into "5. Name".
    if (place_in_top > 0) {
      name = string.Format("{0}. {1}", place_in_top, name);
    }
    draw(name, 
         top_person.arena_offline_place_in_top.place_in_arena_offline,
         top_person.level.level,
         top_person.rate_info.rate,
         top_person.rate_info.rate_rank);
  }

  public void drawViewer(TopModel.TopType top_type) {
    // drawViewer leaves top_person as it was, so isViewer and click answer for whatever TopPerson
    // was last drawn, or for none.
    HumanPerson p = GlobalCache.p_viewer;
    int arena_offline_place_in_top = p.arena_offline_info.placeInTop();
    string name = p.name;
    int place_in_top = TopModel.getPlaceIntop(top_type, p.uid);

    if (place_in_top > 0) {
      name = string.Format("{0}. {1}", place_in_top, name);
    }

    draw(name, arena_offline_place_in_top, p.level.level, p.rate_info.rate,
         p.rate_info.rate_rank);
  }

  public bool isViewer() {
    if (top_person == null) {
      return false;
    }
    // Compares the inner uid values of the two players' uid objects.
    return top_person.uid.uid == GlobalCache.p_viewer.uid.uid;
  }

  public void click() {
    if (top_person == null) {
      return;
    }
    MainModel.getAnotherPersonInfo(top_person.uid.uid);
  }
}
