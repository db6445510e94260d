// элемент прокручиваемого списка, который нажимают (ClickScrollComponent зовёт click, если касание не было прокруткой)
public interface IScrollableGameObject
{
	void click();
}
