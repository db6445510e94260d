/*
 * Controls a set of DiskAndCircleUI children: how many are visible, and which single one is drawn
 * big.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiskAndCircleContUI : MonoBehaviour {
    
    List<DiskAndCircleUI> _elements = new List<DiskAndCircleUI>();

    public void setElementsCount(int element_counts) {

        foreach (DiskAndCircleUI d in elements) {
            d.gameObject.SetActive(true);
        }

        // Shows everything first, then hides indexes from element_counts upward. A count at or
        // above the list size shows all elements, and 0 hides them all.
        for (int d = element_counts; d < elements.Count; d++) {
            elements[d].gameObject.SetActive(false);
        }
    }

    public void setElementActive(int element_idx) {
        
        setAllElementsActive(false);
        // element_idx must be within the list. Hidden elements are resized as well.
        elements[element_idx].setSize(true);
    }

    void setAllElementsActive(bool is_active) {

        foreach (DiskAndCircleUI d in elements) {
            d.setSize(is_active);
        }
    }

    public List<DiskAndCircleUI> elements {
        get {
            // Filled on first use. While no children are found, the search repeats on every
            // access.
            if (_elements.Count == 0) {
                GetComponentsInChildren<DiskAndCircleUI>(_elements);
            }
            return _elements;
        }
    }
}
