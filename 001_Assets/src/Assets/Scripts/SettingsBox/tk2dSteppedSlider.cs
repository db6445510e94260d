using System.Collections.Generic;
using UnityEngine;

public class tk2dSteppedSlider : MonoBehaviour
{
    private List<tk2dBaseSprite> sprites = new List<tk2dBaseSprite>();

    private List<GameObject> cutoff_list = new List<GameObject>();

    private Collider[] slider_colliders;
    public tk2dUIScrollbar scrollbar;

    public tk2dTextMesh txt_title;
    public tk2dTextMesh txt_value;

    public GameObject go_cutoff; 

    public int step_count = 1;

    // Делитель количества делений.
    public int step_measure = 1;

    // Стартовое значение степпера.
    public int start_step = 0;

    // Инициализирован ли ползунок.
    public bool is_initialized = false;

    // Значение, выводимое в ползунок.
    int value_int;

    // Выводимое название ползунка.
    public string string_title;

    // Вывод стейтов значений в обратном порядке.
    public bool inverse;

    // Выводить ли в текстовом представлении ползунка - числами. Или текстом из списка.
    public bool show_int_value;

    // Выводимые значения для передачи в ползунок.
    List<string> string_value = new List<string>();

    // Цвет иконок в седом.
    Color normal_color = Color.white;

    // Цвет иконок в тёмном.
    Color dark_color = Color.gray;

    private bool isIneractive = true;

    //Object that will receive callback message
    public GameObject SendMessageTarget;

    // Message to be sent when dragging/dropping (scrolling) slider has finished
    public string SendMessageOnScrollMethodName = string.Empty;

    //----------------------------------------------------//

    /// <summary>
    /// Пробуждение.
    /// </summary>
    private void Awake()
    {
        if (scrollbar == null)
        {
            scrollbar = gameObject.GetComponent<tk2dUIScrollbar>();
        }
        else
        {
            // Only an inspector-assigned scrollbar gets step_count pushed here. One found by
            // GetComponent keeps its own until initializeSlider.
            scrollbar.step_count = step_count;
        }

        // Слайдер ползунка.
        slider_colliders = gameObject.GetComponentsInChildren<Collider>();

        // Добавление элементов, в которых требуется поменять цвет.
        sprites.Add(scrollbar.thumbBtn.GetComponentInChildren<tk2dSlicedSprite>());
        // These sprites are the ones tinted by setInteractive.
        sprites.Add(scrollbar.highlightProgressBar.GetComponentInChildren<tk2dBaseSprite>());
    }

    /// <summary>
    /// Инициализация числового ползунка.
    /// </summary>
    public void initializeSlider(string title, int step_counts, List<string> value_name, bool inverse_value = false)
    {
        txt_title.text = title;
        // step_count holds the number of intervals, not labels. Five labels give 4 steps, so
        // indices run 0..4 into string_value.
        step_count = step_counts - 1;
        inverse = inverse_value;
        
        // Копируем список, переданный в функции.
        string_value = new List<string>();
        // The list is copied, so later changes to the caller's list do not alter the labels.
        string_value.AddRange(value_name);

        scrollbar.step_count = step_count;
    }

    /// <summary>
    /// Начальное значение слайдера.
    /// </summary>
    public void initSteppedSliderValue(int valueInt = 0, float value = 0)
    {
        float val = value;
        int tempStep;
        valueInt = Mathf.Clamp(valueInt, 0, step_count);

        // Если установка идет через valueInt, то расчитываем процент.
        if (value == 0)
        {
            if (inverse)
                tempStep = step_count - valueInt;
            else
                tempStep = valueInt;

            // Integer division truncates to whole percent: step 1 of 3 gives 33, so 0.33. A
            // step_count of 0 throws DivideByZeroException.
            val = ((((tempStep) * 100) / (step_count)) / 100f);
        }

        scrollbar.Value = (val);
        // The index is inverted here and inverted back in setValueString, so value_int ends up
        // equal to the clamped valueInt.
        setValueString(inverse ? step_count - valueInt : valueInt, value);

        // Divider marks are built only once. Clearing is_initialized rebuilds them, and the old
        // copies are destroyed first.
        if (!is_initialized)
        {
            // Удаляем старые деления.
            for (int i = 0; i < cutoff_list.Count; ++i)
            {
                GameObject.Destroy(cutoff_list[i]);
            }
            cutoff_list.Clear();

            // The template is turned on so its copies start active, then hidden again so only the
            // copies show.
            go_cutoff.SetActive(true);

            // Вычисляем размер полоски для одного шага
            float dim = scrollbar.scrollBarLength / step_count;

            // Заполнение разделения ползунка.
            for (int i = 1; i < step_count; i++)
            {
                GameObject copy_cutoff = Instantiate(go_cutoff);
                copy_cutoff.transform.SetParent(go_cutoff.transform.parent, false);

                // Дочерний объект.
                var copy_inside = copy_cutoff.GetComponent<InsideAnchor>();
                // The template must carry an InsideAnchor, or this line throws.
                copy_inside.xyz_offset = new Vector3(dim * i, 0, 0);
                copy_inside.forceUpdateAnchors();
                cutoff_list.Add(copy_cutoff);
            }

            go_cutoff.SetActive(false);

            is_initialized = true;
        }
    }

    /// <summary>
    /// Вызывается при скроллировании ползунка.
    /// </summary>
    public void OnScroll(tk2dUIScrollbar slider)
    {
        // Показываем уже изготовленное текстовое сообщение.
        setValueString(slider.valueInt, slider.Value);
    }

    /// <summary>
    /// Вызывается при окончании скрола ползунка.
    /// </summary>
    public void OnEndScroll(tk2dUIScrollbar slider)
    {
        setValueString(slider.valueInt, slider.Value);
        SendMessage();
    }

    /// <summary>
    /// Вызвать прокачку данных вызывающего объекта.
    /// </summary>
    public void SendMessage()
    {
        if (SendMessageTarget != null && SendMessageOnScrollMethodName.Length > 0)
            SendMessageTarget.SendMessage(SendMessageOnScrollMethodName, value_int * step_measure + start_step, SendMessageOptions.RequireReceiver);
    }

    /// <summary>
    /// Вывод значения в ползунке.
    /// </summary>
    private void setValueString(int valueInt, float value)
    {
        // Значения из предоставленных.
        if (string_value.Count > 0 || show_int_value)
        {
            if (inverse)
                value_int = step_count - valueInt;
            else
                value_int = valueInt;

            // показываем число или его представление.
            if (show_int_value)
            {
                txt_value.text = string.Format("{0:0}", value_int);
            }
            else
            {
                // value_int must index string_value, so the list needs step_count + 1 entries.
                txt_value.text = string_value[value_int];
            }

        }
        else
        {
            // With no labels and show_int_value off, the raw fraction is shown as a percent: 0.5
            // gives "50%".
            txt_value.text = string.Format("{0:0%}", value);
        }
    }

    /// <summary>
    /// Установка интерактивности ползунка.
    /// </summary>
    public void setInteractive(bool b, bool is_tooltip = false)
    {
        Color color = b ? normal_color : dark_color;
        for (int i = 0; i < sprites.Count; i++)
        {
            sprites[i].color = color;
        }

        txt_title.color = color;
        txt_value.color = color;
        for (int i = 0; i < slider_colliders.Length; i++)
        {
            // With is_tooltip set, colliders stay enabled even when the slider is shown dark.
            slider_colliders[i].enabled = b || is_tooltip;
        }
    }

    public bool IsInteractive
    {
        get
        {
            return this.isIneractive;
        }
    }
}
