<!-- Stands in for the cross-promotion ad server's ad list (AdsWL.url points here); images are relative to this file. -->
<wl>
    <menuShowPos x="20" y="10"/>
    <exitShowPos x="20" y="400"/>
    <playShowPos x="600" y="10"/>
    <storeShowPos x="20" y="10"/>
    <ad adtype="0" bMenuShow="true" bExitShow="false" bPlayShow="false" bStoreShow="false" package="com.example.othergame" img="btn.png" filename="btn.png" showinterval="0" showcount="0"/>
    <ad adtype="1" bMenuShow="true" bExitShow="true" bPlayShow="true" bStoreShow="true" package="https://example.com/othergame" img="full.png" filename="full.png" showinterval="30" showcount="2"/>
</wl>
