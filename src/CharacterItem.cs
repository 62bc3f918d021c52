//Elemento de la lista de personajes del controlador
public class CharacterItem
{
}
