/*
 * Loads the eight drivers' level tables into one pool, with one CharacterUpgrade for each id.
 */
namespace RALNEZO.Content.Flyweight
{
    public class CharacterUpgradePool : FlyweightPool<CharacterUpgradePool, CharacterUpgrade>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.characterMiki);
            paths.Add(Consts.TablePath.characterJina);
            paths.Add(Consts.TablePath.characterMartin);
            paths.Add(Consts.TablePath.characterDana);
            paths.Add(Consts.TablePath.characterBrian);
            paths.Add(Consts.TablePath.characterNatasha);
            paths.Add(Consts.TablePath.characterZio);
            paths.Add(Consts.TablePath.characterDorosi);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// Rows that repeat an id add a level to that line.
        /// </summary>
        protected override void Load(CSVRow row)
        {
            string id;
            row.Get(Consts.id, out id);

            CharacterUpgrade line;
            // When the id is already in the pool, the row becomes another level of that line
            // instead of a new entity, so only the first row of an id reaches base.Load.
            if (Get(id, out line))
            {
                line.Add(row);
                return;
            }

            base.Load(row);
        }
    }
}
