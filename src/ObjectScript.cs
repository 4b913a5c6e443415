using UnityEngine;

public class ObjectScript : MonoBehaviour
{
    public string ObjName; //Название объекта
    public int HP; //Здоровье объекта
    public string InstrumentType; //Необходимый инструменту
    public string ObjResourse; // Оставляемый ресурс, если null, то ничего не выпадет
    public int ObjResCount; //Сколько ресурса дается
    public Vector3 RealPosition = new Vector3(); //Изначальная позиция объекта. Нужна для восстановления после загрузки сохранения.
    public int Meat;//Количевство оставляемого мяса
    public int Skin;//Количество оставляемой шкуры
    public int Wool;//Количество оставляемой шерсти
    public int Bone;//Количество оставляемой костей
    public int Fat;//Количество оставляемого жира
    public GameObject TreeChild; //Дочерний объект
    private Vector3 TreeChildPosition = new Vector3(); //позиция дочернего объекта

    // Use this for initialization
    void Start()
    {
        Initialization();
    }

    /// <summary>
    /// Called from Start and from Recovery. The tag selects the tool and the resource, and later
    /// tag checks overwrite earlier ones.
    /// </summary>
    public void Initialization()
    {
        // Recorded on every call. Because Recovery calls this only after moving the object back,
        // the value stays at the start place.
        RealPosition = transform.position;
        //Смотрим параметры ресурсов в зависимости от тега
        if (tag == "Trees")
        {
            ObjName = "Trees";
            HP = 1;
            InstrumentType = "Axe";
            ObjResourse = "Leaf";
            ObjResCount = 4;

            //Выполняем метод по получению дочернего объекта в сцене
            GetTreeChild();
        }
        if (tag == "Bush")
        {
            ObjName = "Bush";
            HP = 1;
            InstrumentType = "Hand";
            ObjResourse = "Berries";
            // Random.Range with int arguments excludes the upper bound, so this gives 1 to 4
            // berries.
            ObjResCount = Random.Range(1, 5);
        }

        if (tag == "Sand")
        {
            ObjName = "Sand";
            HP = 1;
            InstrumentType = "Hand";
            ObjResourse = "Sand";
            ObjResCount = 1;
        }
        if (tag == "TreesTrunk")
        {
            ObjName = "TreesTrunk";
            HP = 1;
            InstrumentType = "Axe";
            ObjResourse = string.Empty;
            ObjResCount = 0;
        }
        if (tag == "BigStone")
        {
            ObjName = "BigStone";
            HP = 1;
            InstrumentType = "Pick";
            ObjResourse = "Stone";
            ObjResCount = 0;
        }

        //проверка на тег
        if (tag == "Corpse")
        {
            ObjName = "Corpse";
            HP = 1;
            InstrumentType = "Knife";
            ObjResourse = "Skin";
            ObjResCount = 1;

            //определение животного
            if (name == "Crocodile")
            {
                Meat = 2;
                Skin = 0;
                Wool = 0;
                Bone = 3;
            }
            if (name == "Rhino")
            {
                // Gives 2 or 3 meat, because the int upper bound is exclusive.
                Meat = Random.Range(2, 4);
                Skin = 1;
                Wool = 0;
                Bone = 2;
                Fat = 2;
            }
            // Panther and Tiger share the same yields.
            if (name == "Panther" || name == "Tiger")
            {
                // Gives 3 or 4 meat, because the int upper bound is exclusive.
                Meat = Random.Range(3, 5);
                Skin = 3;
                Wool = 3;
                Bone = 2;
                Fat = 1;
            }
            if (name == "Elefant")
            {
                // Gives 5 or 6 meat, because the int upper bound is exclusive.
                Meat = Random.Range(5, 7);
                Skin = 5;
                Wool = 0;
                Bone = 5;
                Fat = 3;
            }
            if (name == "Buffalo")
            {
                Meat = 4;
                Skin = 3;
                Wool = 4;
                Bone = 4;
            }
            if (name == "Monkey")
            {
                Meat = 2;
                Skin = 2;
                Wool = 1;
                Bone = 3;
                Fat = 1;
            }
            if (name == "Leopard")
            {
                Meat = 4;
                Skin = 3;
                Wool = 0;
                Bone = 4;
            }
            if (name == "Eagle")
            {
                Meat = 1;
                Skin = 0;
                Wool = 0;
                Bone = 1;
            }
        }
    }

    /// <summary>
    /// Restores the object after a save is loaded. A felled palm trunk is put back on its parent,
    /// and any other object returns to RealPosition with its renderer and colliders switched on.
    /// </summary>
    public void Recovery()
    {
        print("восстановление");
        if (tag == "Trees")
        {
            // Проверяем, если позиция ствола и предка отличаются
            //Это значит, что игрок обрубил ствол (предка) и пальма отделилась (ствол сместился)
            if (TreeChild.transform.position != TreeChildPosition)
            {
                //То перемещаем ствол обратно
                TreeChild.transform.position = TreeChildPosition;
                //Включаем рендер
                TreeChild.GetComponent<MeshRenderer>().enabled = true;
                //И отключаем у него коллайдеры (если не отключить, то потом предок не будет включаться после обновления)
                if (TreeChild.GetComponent<BoxCollider>() != null)
                    TreeChild.GetComponent<BoxCollider>().enabled = false;
                if (TreeChild.GetComponent<MeshCollider>() != null)
                    TreeChild.GetComponent<MeshCollider>().enabled = false;
                // Re-enables the parent's box collider so the restored palm can be chopped again.
                transform.GetComponent<BoxCollider>().enabled = true;
            }
            else//Иначе переинициализируем объект
                Initialization();
        }
        //В остальных случаях применяем старый исходный скрипт востановления
        else
        {
            transform.position = RealPosition;
            if (GetComponent<MeshRenderer>() != null)
                GetComponent<MeshRenderer>().enabled = true;
            if (GetComponent<Rigidbody>() != null)
                if (tag != "BigStone")
                    GetComponent<Rigidbody>().isKinematic = false;
            if (GetComponent<BoxCollider>() != null)
                GetComponent<BoxCollider>().enabled = true;
            if (GetComponent<MeshCollider>() != null)
                GetComponent<MeshCollider>().enabled = true;
        }
        // Runs last so that random yields are rolled again and positions are read after the
        // restore above.
        Initialization();
    }
    //Метод, проверяющий на наличие дочернего объекта в предке и если есть, наличие дочернего объекта у детей
    private void GetTreeChild()
    {
        //Если существует объект папка Palm1, то
        if (transform.FindChild("Palm1") != null)
            //ищем вложенный в него объект
            TreeChild = transform.FindChild("Palm1/palm1").gameObject; //палма должна лежать в папке палмы 1
        //И так далее пока не найдём нужный
        if (transform.FindChild("Palm2") != null)
            TreeChild = transform.FindChild("Palm2/palm2").gameObject;
        // The checks run in order, so when several Palm folders exist, the highest-numbered one
        // found sets TreeChild.
        if (transform.FindChild("Palm3") != null)
            TreeChild = transform.FindChild("Palm3/palm3").gameObject;
        if (transform.FindChild("Palm4") != null)
            TreeChild = transform.FindChild("Palm4/palm4").gameObject;
        if (transform.FindChild("Palm5") != null)
            TreeChild = transform.FindChild("Palm5/palm5").gameObject;
        //После того, как обьект найден, запоминаем его позицию
        TreeChildPosition = TreeChild.transform.position;

    }
}
