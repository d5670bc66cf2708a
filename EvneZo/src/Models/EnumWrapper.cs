using System;
using System.Collections.Generic;

namespace EvneZo.Models
{
    /// <summary>
    /// Classe que contem a descricao da propriedade de um enumerador.
    /// Serve para obter na interface a descricao traduzida para o utilizador.
    /// </summary>
    public sealed class EnumWrapper<T> 
    {

        public string Description { get; set; }

        public T EnumValue { get; set; }

        /// <summary>
        /// Metodo que preenche uma lista com todas as descricoes do enumerador.
        /// </summary>
        public static IEnumerable<EnumWrapper<T>> GetEnumValues()
        {
            // Enum.GetValues throws at run time when T is not an enum type.
            Array values = Enum.GetValues(typeof(T));
            List<EnumWrapper<T>> result = new List<EnumWrapper<T>>();

            foreach (var item in values)
            {
                // The enum member name is the translation key. The object cast unboxes each value
                // back to T.
                result.Add(new EnumWrapper<T>
                {
                    Description = Resources.Strings.Languages.GetTranslation( Enum.GetName(typeof(T), item) ),
                    EnumValue = (T)(object)item
                });
            }

            return result;
        }

        /// <summary>
        /// Lists and combo boxes show the translated description.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }

    }
}
