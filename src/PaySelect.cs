/*
 * One option button. init shows the option's alias on its label and keeps the PayData. A click
 * raises a CLICK PaySelectEvent, and Clear drops the data before the button is destroyed.
 */
using UnityEngine;

public class PaySelect : NewEventDispatcher
{
    public UILabel Label;

    private NordaNor.PayData payData;
    
    public void init( NordaNor.PayData data )
    {
        Label.text = data.alias;
        payData = data;
    }

    public void Clear()
    {
        payData = null;
    }

    public void OnClickHandler()
    {
        DispatchEvent( new PaySelectEvent( PaySelectEvent.CLICK ) );
    }

    public NordaNor.PayData PayData
    {
        get
        {
            return payData;
        }
    }
}
