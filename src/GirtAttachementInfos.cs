/*
 * Plain holder that pairs a girt with an attachment kind. Both are settable without checks and may
 * be null or default.
 */
using UnityEngine;

public class GirtAttachementInfos
{
    private Girt m_rGirt;
    private EGirtAttachment m_eGirtAttachement;

    //--------------------------------------------------------------------------------------------------

    public Girt Girt { get { return m_rGirt; } set { m_rGirt = value; } }
    public EGirtAttachment GirtAttachement { get { return m_eGirtAttachement; } set { m_eGirtAttachement = value; } }
}
